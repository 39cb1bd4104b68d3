using UnityEngine;

/// <summary>
/// Has no behaviour of its own and only carries isHeroBuff and speBuffID.
/// </summary>
public class WeaponSpeIcon : MonoBehaviour
{
    public bool isHeroBuff;
    public int speBuffID;
    

	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
     
	}
}
