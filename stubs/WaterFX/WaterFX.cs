// Stand-in for the water effect component (WaterFX): holds the tint the code sets; nothing is drawn.
using UnityEngine;

public class WaterFX : MonoBehaviour
{
    public Color m_waterTint = Color.white;
}
