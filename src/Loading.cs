/*
 * Drives the loading screen. Awake hides GamePlayer and fills the labels in one of three ways:
 * from the name of an object tagged EndLoadingText, blank in CheckVersion, or from an entry in the
 * loading-text data. Start begins an asynchronous load of StoryBoard or ReGame with activation
 * held back. Update eases the shown progress toward the real value and lets the scene activate on
 * a click. LoadingText and PaperText are serializable text records.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[System.Serializable]
public class LoadingText
{
    public int id;
    public string littleTitle;
    public string title;
    public string describe;
    public string type;
    public string picName;
}

[System.Serializable]
public class PaperText
{
    public int id;
    public string littleTitle;
    public string title;
    public string describe;
    public string type;
    public int readBranchMissionID;
}

public class Loading : MonoBehaviour
{
    private float countTime;

    private AsyncOperation async;

    private float progress;

    public UILabel littleTitle;
    public UILabel title;
    public UILabel describe;
    public UISprite photo;
    public UILabel progressText;

    public ProgressAnimController progressAnimController;

    // Use this for initialization
    private void Awake()
    {
        if (GameObject.Find("GamePlayer") != null)
        {
            GameObject.Find("GamePlayer").SetActive(false);
        }

       // The tagged object's name serves as the localization key, and the object is destroyed so
       // it is used only once.
       var endText= GameObject.FindGameObjectWithTag("EndLoadingText");
        if (endText != null)
        {
            littleTitle.text =string.Empty;
            title.text= LTLocalization.GetText(endText.name);
            describe.text = string.Empty;
            Destroy(endText);
        }
        else if (ReGameDataController.Instance.Version == Version.CheckVersion)
        {
            littleTitle.text = string.Empty;
            title.text = string.Empty;
            describe.text = string.Empty;
            photo.alpha = 0;
        }
        else
        {
            // When NewGameData exists, this random pick is overridden: entry 0 before the start
            // animation has played, entry 1 after.
            int i = Random.Range(0, ReGameDataController.Instance.LoadingTextData.Count);
            if (NewGameData.Instance != null)
            {
                if (!NewGameData.Instance.StartAnimPlayed)
                {
                    i = 0;
                }
                else
                {
                    i = 1;
                }
            }
            littleTitle.text = LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].littleTitle);
            title.text = LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].title);
            // Translated text may contain the literal characters backslash and n, which become
            // real line breaks here.
            describe.text = LTLocalization.GetText(ReGameDataController.Instance.LoadingTextData[i].describe).Replace("\\n", "\n");
            photo.spriteName = ReGameDataController.Instance.LoadingTextData[i].picName;
            photo.MakePixelPerfect();
            photo.transform.localScale = Vector3.one;

        }
    }

    private void Start()
    {


        // StoryBoard loads only for a normal start whose start animation hasn't played, outside
        // CheckVersion.
        if (NewGameData.Instance != null && NewGameData.Instance.normalStart && !NewGameData.Instance.StartAnimPlayed && ReGameDataController.Instance.Version != Version.CheckVersion)
        {
            StartCoroutine(LoadScene("StoryBoard"));
        }
        else
        {
            StartCoroutine(LoadScene("ReGame"));
        }
    }

    private IEnumerator LoadScene(string sceneName)
    {


        async = SceneManager.LoadSceneAsync(sceneName);
        // With activation held back, Unity's async.progress stops at 0.9 until activation is
        // allowed, which is why Update treats 0.9 as done.
        async.allowSceneActivation = false;
        yield return async;
    }

    private void Update()
    {
        if (async != null)
        {
            if (progress < 0.9f)
            {
                // The display advances 0.01 per frame while it lags the real progress, so reaching
                // 0.9 from 0 takes at least 90 frames.
                if (progress < async.progress)
                    progress += 0.01f;
                progressAnimController.progress = progress;
                // The cast truncates, so 0.456 shows as 45%.
                progressText.text = (int)(progress * 100f) + "%";
            }
            else
            {
                // Setting the value above 0.9 keeps later frames in this branch and fills the bar.
                progress = 1.01f;
                progressAnimController.progress = progress;
                progressText.text = LTLocalization.GetText("点击鼠标继续");
                if (Input.GetMouseButtonDown(0))
                {
                    async.allowSceneActivation = true;
                }
            }
        }

    }
}
