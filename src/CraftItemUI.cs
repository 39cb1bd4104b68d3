/*
 * When this object is pressed, sends the CraftUI object a message with its recipe ID.
 */
using UnityEngine;

public class CraftItemUI : MonoBehaviour
{
    GameObject craftMenu;
    public int craftReceiptID = -1;
    void Awake()
    {
        // CraftUI is found in Awake, so it must exist and be active when this object wakes.
        craftMenu = GameObject.Find("CraftUI");
    }

    void OnPress(bool bpress)
    {
        if (bpress)
        {
            // The ID stays -1 unless it has been set, and -1 is then sent as is.
            craftMenu.SendMessage("SetShowRecipeID", craftReceiptID);
        }
    }
}
