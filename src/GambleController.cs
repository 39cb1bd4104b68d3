/*
 * Runs a three-reel slot machine panel. StickPulled checks and charges a free spin, a ticket or a
 * resource cost, gives each reel a random stopping symbol and starts ReturnToStop. ReturnToStop
 * tells the GambleScrollColumn reels to stop one by one, then scores the stopped symbols into
 * coins, gear and resource rewards. The static isBusy flag spans the whole spin: it blocks new
 * pulls, drives the looping reel sound in Update and lets OnEnable resume an interrupted spin.
 * Update also redraws the cost label each frame, and the screen text shows welcome, win and lose
 * messages through a typewriter effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GambleController : MonoBehaviour
{
    /// <summary>
    /// Reel columns; each element must carry a GambleScrollColumn, and scoring reads elements 0 to
    /// 2, so at least three are needed.
    /// </summary>
    [SerializeField]
    private UIScrollView[] m_ScrollArr;
    /// <summary>
    /// Indexed by the same position as the reels and by GambleScrollColumn.selfID; null entries are
    /// allowed and skipped.
    /// </summary>
    public TweenRotation[] knifeTween;
    /// <summary>
    /// Per-reel highlight objects indexed 0 to 2, lit only for reels whose symbols paid when there
    /// is no triple.
    /// </summary>
    public GameObject[] ShineBox;
    /// <summary>
    /// Shown for any triple of equal symbols; while it is active the per-reel highlights stay off.
    /// </summary>
    public GameObject BigShineBox;

    public TweenAlpha BlackMaskTween;

    public Transform RewardOutPos;

    public GameObject Cover;

    public UILabel costLabel;

    public UILabel screenText;
    /// <summary>
    /// Set on enable and cleared in LateUpdate, so the welcome text is written once each time the
    /// panel opens.
    /// </summary>
    bool needResetScreenText;

    /// <summary>
    /// Static, so it outlives disabling of the panel and is shared by all instances; true from the
    /// start of ReturnToStop until the reels stop.
    /// </summary>
    public static bool isBusy=false;

    /// <summary>
    /// Coin and resource amounts are this value times the computed multiplier.
    /// </summary>
    public int betBase=20;
    private static GambleController _instance;
    /// <summary>
    /// Returns the instance whose Awake ran last; GambleScrollColumn reaches knifeTween through it.
    /// </summary>
    public static GambleController Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance=this;
    }
    void OnEnable()
    {
        needResetScreenText=true;
        // A spin cut off by closing the panel goes on stopping the reels and pays out.
        if(isBusy)
        {
            StartCoroutine(ReturnToStop());
        }
    }
    /// <summary>
    /// type 0 picks a welcome line, 1 a win line and 2 a lose line, each localized and followed by
    /// a random face line; any other value leaves the text empty.
    /// </summary>
    void RefreshGambleScreenText(int type)
    {
        // Completes any typing still running before the text is replaced; ResetToBeginning below
        // then replays the typing on the new text.
        screenText.GetComponent<TypewriterEffect>().Finish();
        string tempStr=string.Empty;
        switch(type)
        {
            case 0:tempStr=LTLocalization.GetText(GlobalData.GambleWelcomeText[Random.Range(0,GlobalData.GambleWelcomeText.Length)])+"\n"+GlobalData.GambleHappyFaceText[Random.Range(0,GlobalData.GambleHappyFaceText.Length)];break;
            case 1:tempStr=LTLocalization.GetText(GlobalData.GambleWinText[Random.Range(0,GlobalData.GambleWinText.Length)])+"\n"+GlobalData.GambleHappyFaceText[Random.Range(0,GlobalData.GambleHappyFaceText.Length)];break;
            case 2:tempStr=LTLocalization.GetText(GlobalData.GambleLoseText[Random.Range(0,GlobalData.GambleLoseText.Length)])+"\n"+GlobalData.GambleSadFaceText[Random.Range(0,GlobalData.GambleSadFaceText.Length)];break;
        }
        // Every #RandomNum# placeholder becomes the same random number from 1 to 9999, since the
        // int overload of Random.Range excludes its upper bound.
        screenText.text=tempStr.Replace("#RandomNum#",Random.Range(1,10000).ToString());
        screenText.GetComponent<TypewriterEffect>().ResetToBeginning();
    }
    // Update is called once per frame
    void Update ()
    {
        // Plays the reel sound while a spin is running and stops it otherwise.
        if(isBusy == true)
        {
            if(!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if(GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Stop();
            }
        }

        // Same priority as the payment in StickPulled: a free spin first, then a ticket, then the
        // resource cost, so the label shows what the next pull will use.
        if(ReGameController.Instance.worldData.freeGambleTime>0)
        {
            costLabel.text=LTLocalization.GetText("本周免费1次");
            costLabel.transform.Find("CostSprite").GetComponent<UISprite>().alpha=0;
        }
        else if(ReGameController.Instance.worldData.GambleTicket>0)
        {
            costLabel.text="1 / "+ReGameController.Instance.worldData.GambleTicket;
            costLabel.transform.Find("CostSprite").GetComponent<UISprite>().alpha=1;
            costLabel.transform.Find("CostSprite").GetComponent<UISprite>().spriteName="赌博劵";
        }
        else
        {
            costLabel.text=GlobalData.GambleCost.ToString();
            costLabel.transform.Find("CostSprite").GetComponent<UISprite>().alpha=1;
            costLabel.transform.Find("CostSprite").GetComponent<UISprite>().spriteName="0";
            // Tints the cost with AttriNegativeColor when the player lacks it; StickPulled rejects
            // the pull in that case.
            if(!RePlayer.Instance.HaveItem(new GetResource(0,GlobalData.GambleCost)))
            {
                costLabel.GetComponent<UILabel>().color=GlobalData.AttriNegativeColor;
            }
            else
            {
                costLabel.GetComponent<UILabel>().color=Color.white;
            }
        }
    }

    void LateUpdate()
    {
        if(needResetScreenText)
        {
            needResetScreenText=false;
            RefreshGambleScreenText(0);
        }
    }

    /// <summary>
    /// Picks each reel's stopping symbol from 0 to 11 before the spin; the outcome is fixed here
    /// and the reels only animate toward it.
    /// </summary>
    void Init()
    {
        for(int i=0; i<m_ScrollArr.Length; i++)
        {
            m_ScrollArr[i].transform.GetComponent<GambleScrollColumn>().scrollIndex = Random.Range(0,12);
        }
    }

    /// <summary>
    /// Sets isBusy before its first yield, so StartCoroutine returns with the flag already set.
    /// After one second it flags the reels to stop 1.5 seconds apart, so they halt in order, then
    /// waits until they settle and scores the result.
    /// </summary>
    IEnumerator ReturnToStop()
    {
        isBusy=true;
        yield return new WaitForSeconds(1.0f);
        for(int i=0; i<m_ScrollArr.Length; i++)
        {
            yield return new WaitForSeconds(1.5f);
            m_ScrollArr[i].transform.GetComponent<GambleScrollColumn>().isReturnTo=true;
        }
        // Only the first three reels are polled; yield return 1 just waits one frame.
        while(m_ScrollArr[0].transform.GetComponent<GambleScrollColumn>().isMove
            ||m_ScrollArr[1].transform.GetComponent<GambleScrollColumn>().isMove
            ||m_ScrollArr[2].transform.GetComponent<GambleScrollColumn>().isMove)
        {
            yield return 1;
        }
        isBusy=false;

        BlackMaskTween.PlayReverse();
        // Hiding the cover and fading the mask back ends the spin's visual state before rewards
        // are paid.
        Cover.SetActive(false);

        List<int> result=new List<int>();
        List<int> shineBoxID=new List<int>();

        // Every prize multiplier starts from the player's gambleWinRate, and it is reset to that
        // rate before each later symbol group.
        float bet=RePlayer.Instance.PlayerData.gambleWinRate;

        for(int i=0; i<3; i++)
        {
            result.Add(m_ScrollArr[i].transform.GetComponent<GambleScrollColumn>().scrollIndex);
        }

        bool haveReward=false;
        //三联
        if(result[0]==result[1] && result[1]==result[2])
        {
            // A triple of 0 to 6 scales the rate by the table value; with rate 1, betBase 20 and
            // three 4s, bet is 125 and 2500 of resource 0 are paid. A triple of 7 to 11 matches no
            // case, so bet keeps the plain rate and still pays betBase times it.
            switch(result[0])
            {
                case 0:
                    bet*=20;
                    break;

                case 1:
                    bet*=40;
                    break;

                case 2:
                    bet*=60;
                    break;

                case 3:
                    bet*=80;
                    break;

                case 4:
                    bet*=125;
                    break;
              
                case 5:
                    bet*=20;
                    break;

                case 6:
                    bet*=250;
                    break;

            }
            BigShineBox.SetActive(true);
        }
        else
        {
            //看看有木有5
            int count=0;
            // Counts symbol 5 on any reel; three of them cannot reach here because that is a
            // triple, so counts above 2 need no case.
            for(int i=0; i<3; i++)
            {
                if(result[i]==5)
                {
                    count++;
                    shineBoxID.Add(i);
                }
            }
            // With rate 1 and betBase 20, one 5 gives 2.5 and 50 coins, two give 5 and 100; no 5
            // zeroes the bet so nothing is paid.
            switch(count)
            {
                case 0:
                    bet*=0;
                    break;

                case 1:
                    bet*=2.5f;
                    break;

                case 2:
                    bet*=5;
                    break;

            }
        }

        if(bet>0)
        {
            // Rounds to the nearest whole amount; the reward effect starts at RewardOutPos.
            RePlayer.Instance.GetItem(new GetResource(0,Mathf.RoundToInt(betBase*bet)),RewardOutPos.position,true);
            haveReward=true;
        }

        //武器
        int tempNum=0;
        for(int i=0; i<3; i++)
        {
            if(result[i]==7)
            {
                tempNum++;
            }
        }
        // Two or three 7s grant one random item of three kinds, with the count of 7s passed along
        // to the generator.
        if(tempNum>1)
        {
            for(int i=0; i<3; i++)
            {
                if(result[i]==7)
                {
                    shineBoxID.Add(i);
                }
            }
            haveReward=true;
            int itemType=Random.Range(0,3);
            // Item level is treasureLv scaled by gambleWinRate and truncated toward zero.
            int tempLv=(int)(ReGameController.Instance.worldData.playerPoint.treasureLv*RePlayer.Instance.PlayerData.gambleWinRate);
            switch(itemType)
            {
                case 0:
                    RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(tempLv,tempNum,true),true);
                    break;

                case 1:
                    LocalEventController.Instance.GetRandomItem(new RewardTypeLimit[]{RewardTypeLimit.armor},tempNum,Vector3.zero);
                    break;

                case 2:
                    // Decoration level is 1 plus a rounded random value between 35% and 65% of
                    // tempLv + 3 × tempNum; for tempLv 10 and two 7s that base is 16, the range
                    // 5.6 to 10.4, so the level is 7 to 11.
                    RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1+Mathf.RoundToInt(Random.Range((tempLv+tempNum*3)*0.35f ,(tempLv+tempNum*3)*0.65f)),true),true);
                    break;
            }
        }

        //副武器
        tempNum=0;
        bet=RePlayer.Instance.PlayerData.gambleWinRate;
        for(int i=0; i<3; i++)
        {
            if(result[i]==8)
            {
                tempNum++;
            }
        }
        // Symbols 8, 9, 10 and 11 each follow this pattern: fewer than two pay nothing, two pay 5
        // × rate and three pay 25 × rate, times betBase, in material, oil, supply and med
        // respectively.
        switch(tempNum)
        {
            case 0:
                bet*=0;
                break;

            case 1:
                bet*=0;
                break;

            case 2:
                bet*=5;
                break;

            case 3:
                bet*=25;
                break;

        }
        if(bet>0)
        {
            for(int i=0; i<3; i++)
            {
                if(result[i]==8)
                {
                    shineBoxID.Add(i);
                }
            }
            haveReward=true;
            // Passes the amount and one less than it; with rate 1, betBase 20 and two 8s those are
            // 100 and 99.
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material,betBase*bet,betBase*bet-1,true),RewardOutPos.position,true);
        }
        //主武器
        tempNum=0;
        bet=RePlayer.Instance.PlayerData.gambleWinRate;
        for(int i=0; i<3; i++)
        {
            if(result[i]==9)
            {
                tempNum++;
            }
        }
        switch(tempNum)
        {
            case 0:
                bet*=0;
                break;

            case 1:
                bet*=0;
                break;

            case 2:
                bet*=5;
                break;

            case 3:
                bet*=25;
                break;

        }
        if(bet>0)
        {
            for(int i=0; i<3; i++)
            {
                if(result[i]==9)
                {
                    shineBoxID.Add(i);
                }
            }
            haveReward=true;
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil,betBase*bet,betBase*bet-1,true),RewardOutPos.position,true);
        }
        //护甲
        tempNum=0;
        bet=RePlayer.Instance.PlayerData.gambleWinRate;
        for(int i=0; i<3; i++)
        {
            if(result[i]==10)
            {
                tempNum++;
            }
        }
        switch(tempNum)
        {
            case 0:
                bet*=0;
                break;

            case 1:
                bet*=0;
                break;

            case 2:
                bet*=5;
                break;

            case 3:
                bet*=25;
                break;

        }
        if(bet>0)
        {
            for(int i=0; i<3; i++)
            {
                if(result[i]==10)
                {
                    shineBoxID.Add(i);
                }
            }
            haveReward=true;
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply,betBase*bet,betBase*bet-1,true),RewardOutPos.position,true);
        }
        //回复物品
        tempNum=0;
        bet=RePlayer.Instance.PlayerData.gambleWinRate;
        for(int i=0; i<3; i++)
        {
            if(result[i]==11)
            {
                tempNum++;
            }
        }
        switch(tempNum)
        {
            case 0:
                bet*=0;
                break;

            case 1:
                bet*=0;
                break;

            case 2:
                bet*=5;
                break;

            case 3:
                bet*=25;
                break;

        }
        if(bet>0)
        {
            for(int i=0; i<3; i++)
            {
                if(result[i]==11)
                {
                    shineBoxID.Add(i);
                }
            }
            haveReward=true;
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med,betBase*bet,betBase*bet-1,true),RewardOutPos.position,true);
        }

        // A reel listed more than once still lights one box, and while BigShineBox is active all
        // three stay off.
        for(int i=0; i<3; i++)
        {
            if(!BigShineBox.activeInHierarchy && shineBoxID.Contains(i))
            {
                ShineBox[i].SetActive(true);
            }
            else
            {
                ShineBox[i].SetActive(false);
            }
        }

        //音效
        if(haveReward)
        {
            NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
            // Restarts the reward spot's scale tween from its start on each win.
            RewardOutPos.GetComponent<TweenScale>().ResetToBeginning();
            RewardOutPos.GetComponent<TweenScale>().PlayForward();
            RefreshGambleScreenText(1);
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
            RefreshGambleScreenText(2);
        }
    }

    /// <summary>
    /// Accepts a pull only when no spin is running and the player has a free spin, a ticket or
    /// enough of resource 0; otherwise it pulses the cost label and plays an error sound.
    /// </summary>
    public void StickPulled()
    {
        if(!isBusy && (ReGameController.Instance.worldData.freeGambleTime>0||ReGameController.Instance.worldData.GambleTicket>0||RePlayer.Instance.HaveItem(new GetResource(0,GlobalData.GambleCost))))
        {
            for(int i=0; i<3; i++)
            {
                ShineBox[i].SetActive(false);
            }
            BigShineBox.SetActive(false);
            //启动转盘
            for(int i=0; i<m_ScrollArr.Length; i++)
            {
                m_ScrollArr[i].transform.GetComponent<GambleScrollColumn>().isMove = true;
                if(knifeTween[i] != null)
                {
                    knifeTween[i].enabled=true;
                    knifeTween[i].PlayForward();
                }
            }

            // Stop targets are drawn fresh for each pull; StartCoroutine runs ReturnToStop up to
            // its first wait, so isBusy is already true when this method continues.
            Init();
            StartCoroutine(ReturnToStop());
            BlackMaskTween.PlayForward();
            Cover.SetActive(true);
            //付费
            if(ReGameController.Instance.worldData.freeGambleTime>0)
            {
                // Exactly one payment source is used per pull, in the same order the cost label
                // shows.
                ReGameController.Instance.worldData.freeGambleTime--;
            }
            else if(ReGameController.Instance.worldData.GambleTicket>0)
            {
                ReGameController.Instance.worldData.GambleTicket--;
            }
            else
            {
                // Only a resource-paid pull adds GambleCost to branch mission 13's progress, and
                // only while the player has that mission.
                if(ReGameController.Instance.HaveMission(MissionController.Instance.branchMissions[13].name))
                {
                    ReGameController.Instance.GetMission(MissionController.Instance.branchMissions[13].name).speNumCount+=GlobalData.GambleCost;
                }
                RePlayer.Instance.CostItem(new GetResource(0,GlobalData.GambleCost));
            }
            // Counts every accepted pull, whatever paid for it, under the AchData13 key.
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData13",ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData13")+1);
        }
        else
        {
            costLabel.GetComponent<TweenScale>().ResetToBeginning();
            costLabel.GetComponent<TweenScale>().Play();
            //音效
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }
    }
}
