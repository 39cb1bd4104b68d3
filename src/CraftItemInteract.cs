/*
 * Sends the CraftUI object a message to find and show a recipe when this object is pressed. The
 * recipe number is read from this object's name.
 */
using UnityEngine;

public class CraftItemInteract : MonoBehaviour
{
    GameObject craftMenu;
    void Start()
    {
        craftMenu = GameObject.Find("CraftUI");
    }

    void OnPress(bool bpress)
    {
        if (bpress)
        {
            // Only the press-down event acts. The GameObject name must be an integer, or int.Parse
            // throws.
            craftMenu.SendMessage("FindAndShowRecipe", int.Parse(gameObject.name));
        }
    }
}
