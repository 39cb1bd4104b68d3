/*
 * Holds the title, text and picture name of one collection list entry. On click it forwards itself
 * to CollectionManager, then shows or hides its "New" child depending on whether that entry has
 * been viewed.
 */
using UnityEngine;

public class CollectionEntry : MonoBehaviour {

    public string title;
    public string describe;
    public string pic;

    public void CollectionEnrtyClicked()
    {
        // The manager stores the "Showed" key for this entry first, so the refresh that follows
        // hides the New marker.
        CollectionManager.Instance.CollectionEntryClicked(this);
        RefreshNewIcon();
    }

    public void RefreshNewIcon()
    {
        // The key is the GameObject name plus "Showed", which is the same key
        // CollectionManager.CollectionEntryClicked writes.
        if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey(name + "Showed"))
        {
            transform.Find("New").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("New").gameObject.SetActive(true);
        }
    }
}
