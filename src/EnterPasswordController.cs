/*
 * Runs a four-digit keypad. A digit button appends the number parsed from its GameObject's name;
 * backspace and clear edit the list, and the label is rebuilt from the list every frame.
 * Confirming joins the digits and compares them as a string with CorrectAnswer. On a match it
 * plays a success sound and sends CorrectCallBack as a message to AreaGameController's object;
 * otherwise it plays a fail sound. Either way the entry is cleared and the panel's tweens play in
 * reverse.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnterPasswordController : MonoBehaviour
{
    public List<int> password;
    public UILabel passwordUI;
    public string CorrectAnswer;
    public string CorrectCallBack;
    static EnterPasswordController _instance;
    public static EnterPasswordController Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        passwordUI.text = string.Empty;
        for (int i = 0; i < password.Count; i++)
        {
            passwordUI.text += password[i];
        }
    }

    public void NumButtonClicked(GameObject button)
    {
        if (password.Count < 4)
        {
            // A button named "7" adds 7. A name that is not an integer makes int.Parse throw.
            // Presses after the fourth digit are ignored.
            password.Add(int.Parse(button.name));
        }
    }

    public void BackspaceButtonClicked()
    {
        if (password.Count > 0)
        {
            password.RemoveAt(password.Count - 1);
        }
    }

    public void ClearButtonClicked()
    {
        password.Clear();
    }

    public void SureButtonClicked()
    {
        string nowString = string.Empty;
        for (int i = 0; i < password.Count; i++)
        {
            // Joining digits keeps leading zeros: 0, 4, 2 gives "042", which is why the answer is
            // compared as a string.
            nowString += password[i];
        }
        if (nowString == CorrectAnswer)
        {
            NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
            // SendMessage calls the named method on every MonoBehaviour of that object. By default
            // Unity logs an error if none has it.
            AreaGameController.Instance.gameObject.SendMessage(CorrectCallBack);
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
        }
        CancelButtonClicked();
    }

    public void CancelButtonClicked()
    {
        ClearButtonClicked();
        GetComponent<TweenAlpha>().PlayReverse();
        GetComponent<TweenScale>().PlayReverse();
        GetComponent<TweenPosition>().PlayReverse();
    }


}
