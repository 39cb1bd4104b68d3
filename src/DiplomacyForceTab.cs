/*
 * Draws one diplomacy faction tab every frame from the world's favor data for forceID, and reports
 * clicks to the telephone UI.
 */
using UnityEngine;

public class DiplomacyForceTab : MonoBehaviour
{
    public int forceID;
    
    private void Update()
    {
        ManageDipTab(transform);
        // The highlight child repeats the same label, level and bar, so both states stay current
        // whichever one is visible.
        ManageDipTab(transform.Find("HighLight"));
    }

    private void OnClick()
    {
        TelephoneUIController.Instance.DiplomacyTabClicked(gameObject);
        // Marking the faction as seen makes the next Update hide the New marker.
        ReGameController.Instance.worldData.diplomacyForceData[forceID].seen = true;
    }

    private void ManageDipTab(Transform target)
    {
        target.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameController.Instance.diplomacyForceDataBase[forceID].name);
        target.Find("lv").GetComponent<UILabel>().text = "Lv." + ReGameController.Instance.worldData.diplomacyForceData[forceID].favorLv.ToString();
        // Fill is favor experience over the amount needed at this level: a base plus a fixed
        // amount per level.
        target.Find("bar").GetComponent<UISprite>().fillAmount = ReGameController.Instance.worldData.diplomacyForceData[forceID].favorExp / (GlobalData.FavorExpBase + ReGameController.Instance.worldData.diplomacyForceData[forceID].favorLv * GlobalData.FavorExpPerLv);
        if (ReGameController.Instance.worldData.diplomacyForceData[forceID].seen)
        {
            transform.Find("New").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("New").gameObject.SetActive(true);
        }
    }
}
