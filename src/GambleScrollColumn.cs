/*
 * Scrolls one reel by 20 units each physics step while isMove is set, tracking which of 12 symbols
 * is in place after each full item of travel. Once GambleController sets isReturnTo, the reel
 * stops on the first step whose current symbol equals scrollIndex, snaps back to the item
 * boundary, resets its knife tween and plays a sound.
 */
using UnityEngine;

public class GambleScrollColumn : MonoBehaviour
{
    public int selfID;// 自身列列索 
    public int scrollIndex;
    public bool isMove = true;
    public bool isReturnTo;
    
    private int m_CurrSprIndex = 1;
    
    private UIScrollView scroll;
    
    private int itemDis;
    
    private int m_MoveNum;
    private int m_MoveDis;

    // Use this for initialization
    void Start()
    {
        scroll = this.GetComponent<UIScrollView>();
        itemDis = this.transform.Find("WrapContent").GetComponent<UIWrapContent>().itemSize;
    }

    void FixedUpdate()
    {
        if (isMove)
        {
            scroll.MoveRelative(new Vector3(0, 20, 0));
            m_MoveDis += 20;
            // itemDis must be a multiple of 20, or the remainder never reaches zero and the symbol
            // index never advances; with itemDis 100 it advances every fifth step.
            if (m_MoveDis % itemDis == 0)
            {
                m_MoveNum ++;
                m_CurrSprIndex = (m_MoveNum + 1)  % 12;
            }
            if (isReturnTo && m_CurrSprIndex == scrollIndex)
            {
                // Moving back by the remainder aligns the reel to a whole item even when the match
                // comes mid-item.
                scroll.MoveRelative(new Vector3(0, -(m_MoveDis % itemDis), 0));
                m_MoveDis -= (m_MoveDis % (itemDis));
                isMove = false;
                isReturnTo = false;
                if(GambleController.Instance.knifeTween[selfID] != null)
                {
                    GambleController.Instance.knifeTween[selfID].enabled=false;
                    GambleController.Instance.knifeTween[selfID].transform.localRotation=Quaternion.Euler(GambleController.Instance.knifeTween[selfID].from);
                }
                NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
            }
        }
    }
}
