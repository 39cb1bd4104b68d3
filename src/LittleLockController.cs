/*
 * Runs a lock-picking mini-game panel. StartOpenLock sets the target furniture, moves the panel to
 * the mouse, scales it in with its TweenScale and stops the player. While a target is set,
 * FixedUpdate spins the key sprite. LockButtonClicked checks whether the key points inside a
 * randomly placed arc, reports success or failure to the furniture, then QuitLittleLock clears the
 * target and scales the panel out. The button collider stays off until TweenScaleFinished sees
 * full scale, and Awake publishes the latest instance through the static Instance property.
 */
using UnityEngine;

public class LittleLockController : MonoBehaviour
{
    public Furniture targetFurniture;
    public UISprite lockSuccessBar;
    public UISprite keySprite;
    public BoxCollider buttonCollider;
    public float keySpeed;

    private static LittleLockController _instance;

    #region 数据

    public static LittleLockController Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region 生命周期

    private void Awake()
    {
        _instance = this;
    }

    private void FixedUpdate()
    {
        if (targetFurniture != null)
            keySprite.transform.Rotate(new Vector3(0, 0, Time.fixedDeltaTime * keySpeed));
    }

    #endregion

    #region 动画播放完毕事件

    /// <summary>
    /// 缩放完
    /// </summary>
    public void TweenScaleFinished()
    {
        // This fires at the end of both directions, so the scale check enables the button only
        // after scaling in, not after scaling out.
        if (transform.localScale == Vector3.one)
        {
            buttonCollider.enabled = true; 
        }
    }

    #endregion

    #region 锁门相关

    /// <summary>
    /// 开始撬锁
    /// </summary>
    public void StartOpenLock(Furniture target)
    {
        // The bar and key speed are re-rolled only for a new target, so reopening the same
        // furniture keeps the previous layout.
        if (targetFurniture == null || targetFurniture != target)
        {
            targetFurniture = target;
            ResetLittleLock();
        }

        transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

        GetComponent<TweenScale>().PlayForward();
        // Rewinding before playing forward again restarts the scale-in from its first frame even
        // if the tween had already finished.
        GetComponent<TweenScale>().ResetToBeginning();
        GetComponent<TweenScale>().PlayForward();
        buttonCollider.enabled = false;

        // The integer Random.Range excludes its upper bound, so this picks one of three clips,
        // numbered 0 to 2.
        AudioSource.PlayClipAtPoint(Resources.Load("Sound/Door/DoorLocked" + Random.Range(0, 3)) as AudioClip, transform.position);
        GetComponent<AudioSource>().Play();

        AreaGameController.Instance.PlayerStop();
    }

    /// <summary>
    /// 重置撬锁
    /// </summary>
    public void ResetLittleLock()
    {
        // The arc covers 20–30% of the circle at a random rotation.
        lockSuccessBar.fillAmount = Random.Range(0.2f, 0.3f);
        lockSuccessBar.transform.localEulerAngles = new Vector3(0, 0, Random.Range(-360f, 0f));
        keySprite.transform.localEulerAngles = Vector3.zero;
        // A negative base of 260–340 degrees per second, multiplied by lockHard, so harder locks
        // spin faster and a negative lockHard reverses the direction.
        keySpeed = Random.Range(-340f, -260f) * targetFurniture.lockHard;
    }

    /// <summary>
    /// 撬锁按钮按下事件
    /// </summary>
    public void LockButtonClicked()
    {
        // Clicks are ignored during the scale tween or when no target is set.
        if (targetFurniture != null && transform.localScale == Vector3.one)
        {
            float keyAngle = keySprite.transform.localEulerAngles.z;
            // Adds half the arc's span (fillAmount × 360 / 2) to get its centre, then the loop
            // wraps it into 0–360.
            float barAngle = lockSuccessBar.transform.localEulerAngles.z + lockSuccessBar.fillAmount * 180;
            for (; barAngle >= 360; barAngle -= 360)
                ;
            // The distance is either the direct gap or the path through 0/360, as a fraction of
            // the circle. Example: key 350, centre 10 gives a direct gap of 340 and a wrap gap of
            // 10+10=20, so dis is 20/360≈0.056, within 0.125 for a fill of 0.25.
            float dis = Mathf.Min(Mathf.Abs(keyAngle - barAngle), Mathf.Min(Mathf.Abs(keyAngle - 360), Mathf.Abs(keyAngle)) + Mathf.Min(Mathf.Abs(barAngle - 360), Mathf.Abs(barAngle))) / 360;
            if (dis <= lockSuccessBar.fillAmount * 0.5f)
            {
                NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
                targetFurniture.FurnitureGetItem();
            }
            else
            {
                NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
                targetFurniture.DisalbeFurniture();
            }


            QuitLittleLock();
        }
    }

    /// <summary>
    /// 退出撬锁
    /// </summary>
    public void QuitLittleLock()
    {
        // Clearing the target also stops the key rotation in FixedUpdate.
        targetFurniture = null;
        GetComponent<TweenScale>().PlayReverse();
        buttonCollider.enabled = false;
        GetComponent<AudioSource>().Stop();
    }

    #endregion
}
