/*
 * When pressed, this tells the object named Collection to show the paper whose number is this
 * object's name.
 */
using UnityEngine;

public class PaperCollection : MonoBehaviour {
    private GameObject collection;

    void Awake() {
        collection = GameObject.Find("Collection");
    }

    void OnPress(bool bpress) {
        if (bpress) {
            collection.SendMessage("ShowPaperInfo", int.Parse(gameObject.name));
        }
    }
}
