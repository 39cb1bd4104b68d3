/*
 * Connects the language popup list to LTLocalization. Awake selects the entry matching the stored
 * language code, and ChangeLanguage maps the chosen entry to a SystemLanguage and refreshes the
 * window-mode label.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class LanguageManger : MonoBehaviour {
    public UILabel windowText;

	// Use this for initialization
	void Awake () {
		// An unknown or missing code matches no case, so the popup keeps whatever value it already
		// had.
		switch (ReGameDataController.playerPrefData.playerPrefData.GetString("Language")) {
		case "CN": GetComponent<UIPopupList>().value = "简体中文";break; 
		case "TC": GetComponent<UIPopupList>().value = "繁體中文";break; 
		case "JP": GetComponent<UIPopupList>().value = "日本语";break; 
		case "EN": GetComponent<UIPopupList>().value = "English";break; 
		case "PT": GetComponent<UIPopupList>().value = "Português";break; 
		}
	}

    public void ChangeLanguage()
    {
        // UIPopupList.current is non-null only inside a popup callback. When it is null, the
        // language is left unchanged but the label below is still refreshed.
        if (UIPopupList.current != null)
        {
            switch(UIPopupList.current.value)
            {
                case "简体中文": LTLocalization.ManualSetLanguage(SystemLanguage.Chinese); break;
                case "繁體中文": LTLocalization.ManualSetLanguage(SystemLanguage.ChineseTraditional); break;
                case "日本语": LTLocalization.ManualSetLanguage(SystemLanguage.Japanese); break;
                case "English": LTLocalization.ManualSetLanguage(SystemLanguage.English); break;
                case "Português": LTLocalization.ManualSetLanguage(SystemLanguage.Portuguese); break;
                default: break;
            }
        }

        // The label names the mode opposite to the current screen state, re-read in the newly
        // chosen language.
        if (Screen.fullScreen) windowText.text = LTLocalization.GetText("窗口"); else windowText.text = LTLocalization.GetText("全屏");
    }
}
