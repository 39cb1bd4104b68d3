/*
 * Toggles a building panel from a button: releasing the press flips buildingUIActive through
 * SetBuildingUIState, which plays an open or close sound and runs the panel's alpha, scale and
 * position tweens forward or in reverse. Instance is set in Awake.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 战败勇士之墓主按钮（打开UI界面之类的）
/// </summary>
public class TombButton : MonoBehaviour
{
    public bool buildingUIActive;

    public GameObject buildingUI;
    public AudioClip buildingSoundEffect;
    public AudioClip buildingEndSoundEffect;

    public static TombButton Instance
    {
        get { return _instance; }
    }
    private static TombButton _instance;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// NGUI sends OnPress(false) on release, so the toggle fires once per click.
    /// </summary>
    void OnPress(bool bPress)
    {
        if (bPress == false)
        {
            BuildingButtonPressed();
        }
    }

    public void BuildingButtonPressed()
    {
        SetBuildingUIState(!buildingUIActive);
    }

    /// <summary>
    /// 设置建筑UI是否打开
    /// </summary>
    /// <param name="state"></param>
    public void SetBuildingUIState(bool state)
    {
        // Asking for the current state does nothing, so no sound or tween is repeated.
        if (buildingUIActive != state)
        {
            buildingUIActive = state;

            if (buildingUIActive)
            {
                NGUITools.PlaySound(buildingSoundEffect, 0.6f);
            }
            else
            {
                NGUITools.PlaySound(buildingEndSoundEffect, 0.6f);
            }

            // The panel is activated in both branches; closing only reverses the tweens.
            buildingUI.SetActive(true);
            if (buildingUIActive)
            {
                buildingUI.GetComponent<TweenAlpha>().PlayForward();
                buildingUI.GetComponent<TweenScale>().PlayForward();
                // The button's world position is converted into the panel parent's local space, so
                // the panel moves out from the button when it opens.
                buildingUI.GetComponent<TweenPosition>().from = buildingUI.transform.parent.InverseTransformPoint(transform.position);
                buildingUI.GetComponent<TweenPosition>().PlayForward();
            }
            else
            {
                buildingUI.GetComponent<TweenAlpha>().PlayReverse();
                buildingUI.GetComponent<TweenScale>().PlayReverse();
                buildingUI.GetComponent<TweenPosition>().PlayReverse();
            }
        }
    }
}
