/*
 * Turns a sprite into a hoverable, clickable tool. Start records its sprite name, an outline
 * variant made by adding "Outline", and the tween's end scale. Hover swaps between the two names,
 * a press hands the object to DoingStuff, and Update destroys it once it has faded to zero alpha.
 */
using UnityEngine;

public class LittleTool : MonoBehaviour
{
    public float successRateChange;  //功能物品加成
    public string originSpriteName;
    public string outlineSpriteName;
    public Vector3 originScale;

    private void Start()
    {
        originSpriteName = GetComponent<UISprite>().spriteName;
        outlineSpriteName = originSpriteName + "Outline";
        originScale = GetComponent<TweenScale>().to;
    }

    private void OnHover(bool isOver)
    {
        GetComponent<UISprite>().spriteName = isOver ? outlineSpriteName : originSpriteName;
        GetComponent<UISprite>().MakePixelPerfect();
        // MakePixelPerfect resizes the sprite, so the recorded tween scale is put back.
        transform.localScale = originScale;
    }

    private void Update()
    {
        if (GetComponent<UISprite>().alpha == 0)
            Destroy(gameObject);
    }

    private void OnPress(bool bPress)
    {
        if (bPress)
        {
            DoingStuff.Instance.LittleToolClicked(gameObject);
        }
    }
}
