/*
 * Builds a small village from a pool of NGUI sprite objects. At start it activates three to five
 * houses, gives each a house sprite name, and lays them out around the first house. Each house
 * draws behind the one before it. Every frame it copies this object's sprite colour onto every
 * house in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class VillageBuilder : MonoBehaviour
{
    public int houseMaxNum;
    private int houseNum;
    /// <summary>
    /// Must hold at least five entries, because Start can index up to houseObjects[4].
    /// </summary>
    public List<GameObject> houseObjects; 

    // Use this for initialization
    void Start()
    {
        // The integer upper bound is exclusive, so houseNum is 3, 4 or 5.
        houseNum = UnityEngine.Random.Range(3, 6);
        for (int i = 0; i < houseNum;++i)
        {
            houseObjects[i].SetActive(true);
            
             // Picks a name from house0 to house(houseMaxNum-2). The first house is then
             // overwritten to house4.
             houseObjects[i].GetComponent<UISprite>().spriteName = "house" + UnityEngine.Random.Range(0, houseMaxNum - 1).ToString();
            if (i == 0)
            {
                houseObjects[i].GetComponent<UISprite>().spriteName = "house4";
            }
            // Sizes the sprite to its art, so the widths read below belong to the chosen sprite.
            houseObjects[i].GetComponent<UISprite>().MakePixelPerfect();
            if (i == 0)
            {
                houseObjects[i].transform.localPosition = new Vector3(0, 0, 0);
                houseObjects[i].GetComponent<UISprite>().depth = 120;
            }
            else
            {
                // Depth drops by one per index, so house 1 is 119 and house 4 is 116, all behind
                // the centre house at 120.
                houseObjects[i].GetComponent<UISprite>().depth = 120 - i;
            }
            if (i == 1)
            {
                // Offset is 0.48 of the two widths combined, a little under half, so neighbours
                // overlap slightly. Widths 100 and 80 give 86.4 to the right and 3 up.
                houseObjects[i].transform.localPosition = houseObjects[0].transform.localPosition + new Vector3(0.48f * (houseObjects[i].GetComponent<UISprite>().width + houseObjects[0].GetComponent<UISprite>().width), 3f, 0f);
            }
            if (i == 2)
            {
                // Subtracting a vector with y -3 puts house 2 to the left and 3 units up,
                // mirroring house 1.
                houseObjects[i].transform.localPosition = houseObjects[0].transform.localPosition - new Vector3(0.48f * (houseObjects[i].GetComponent<UISprite>().width + houseObjects[0].GetComponent<UISprite>().width), -3f, 0f);
            }
            if (i == 3)
            {
                // Houses 3 and 4 extend the row outward from houses 1 and 2 at the same height as
                // those.
                houseObjects[i].transform.localPosition = houseObjects[1].transform.localPosition + new Vector3(0.48f * (houseObjects[i].GetComponent<UISprite>().width + houseObjects[1].GetComponent<UISprite>().width),0f, 0f);
            }
            if (i == 4)
            {
                houseObjects[i].transform.localPosition = houseObjects[2].transform.localPosition - new Vector3(0.48f * (houseObjects[i].GetComponent<UISprite>().width + houseObjects[2].GetComponent<UISprite>().width), 0f, 0f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Also recolours pooled houses that Start left inactive.
        foreach(GameObject o in houseObjects)
        {
            o.GetComponent<UISprite>().color = GetComponent<UISprite>().color;
        }       
    }
}
