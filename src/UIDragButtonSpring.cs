/*
 * Turns a dragged widget into a virtual joystick. On press it builds a plane through the hit
 * point, facing back along the panel or camera. Each drag raycasts the touch onto that plane,
 * moves target there and clamps its local offset to ClampRadius. It then publishes joyStickPosX
 * and joyStickPosY scaled by 1/ClampRadius, limited to one axis when currentAxis says so. On
 * release, currentPosLevel receives the index of the wantedPos entry nearest the knob. While the
 * knob is not held, LateUpdate applies damped momentum to target, and resetPos recenters
 * everything.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/DragButtonSpring")]
public class UIDragButtonSpring : MonoBehaviour
{
    public enum AxisType
    {
        OnlyX,
        OnlyY,
        Normal,
    }

    private Vector3 scale = Vector3.one;
    private Vector3 mMomentum = Vector3.zero;

    /// <summary>
    /// Normal follows the touch freely in the plane; OnlyX and OnlyY keep the other world
    /// coordinate and report zero on that axis.
    /// </summary>
    public AxisType currentAxis = AxisType.Normal;
    public float ClampRadius = 100;

    public Vector2[] wantedPos;
    public int currentPosLevel;
    /// <summary>
    /// Best distance so far in the nearest-point search; it is reset to 10000 on each release, so
    /// wantedPos entries farther away than that are never chosen.
    /// </summary>
    float currentDis = 10000;
    public float joyStickPosX;
    public float joyStickPosY;

    public Transform target;

    Vector3 targetPosition = Vector3.zero;
    public float strength = 10;
    /// <summary>
    /// Set to 1/ClampRadius in Start and zero until then; it maps a clamped offset into the -1..1
    /// range on each axis, so ClampRadius must not be zero.
    /// </summary>
    float posDivision;

    Plane mPlane;
    Vector3 mLastPos;
    UIPanel mPanel;
    bool mPressed = false;
    float mScroll = 0f;

    Bounds mBounds;

    float delta;
    float mThreshold;

    /// <summary>
    /// Looks up the UIPanel from target; LateUpdate moves target by momentum only once a panel has
    /// been found.
    /// </summary>
    void FindPanel() { mPanel = (target != null) ? UIPanel.Find(target.transform, false) : null; }

    void LateUpdate()
    {
        delta = Time.deltaTime;
        if (target != null)
        {
            if (mPressed)
            {
                // Cancel out the spring position offset
                SpringPosition sp = target.GetComponent<SpringPosition>();
                if (sp != null) sp.enabled = false;

                // Kill the scroll momentum
                mScroll = 0f;
            }
            else
            {
                // Apply momentum
                mMomentum += scale * (-mScroll * 0.05f);

                // mScroll eases toward zero with spring strength 20 scaled by frame time, so any
                // scroll impulse fades within a few frames.
                mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);

                // Above this tiny threshold the damped step is added to target and the method
                // returns early, skipping the call at its end. Below it, scroll is cleared and the
                // leftover momentum is dampened in place.
                if (mMomentum.magnitude > 0.0001f)
                {
                    if (mPanel == null) FindPanel();

                    if (mPanel != null)
                    {
                        target.position += NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
                        return;
                    }
                }
                else mScroll = 0f;
            }
            NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
        }
		GameFuncShow.Instance.GameShowUpdate();
    }

    void OnDrag(Vector2 delta)
    {
        // The drag delta is ignored; the position always comes from the current touch through
        // setPos.
        if (enabled && NGUITools.GetActive(gameObject) && target != null) { setPos(); }
		GameFuncShow.Instance.GameShowUpdate();
    }

    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && target != null)
        {

            mPressed = pressed;

            if (pressed)
            {
                mMomentum = Vector3.zero;
                mScroll = 0f;

                // Remove the spring as well
                SpringPosition sp = target.GetComponent<SpringPosition>();
                if (sp != null) sp.enabled = false;

                // The plane passes through the first hit point and faces back along the panel's
                // rotation, or the camera's when no panel has been found, so later touches are
                // projected at the same depth.
                mLastPos = UICamera.lastHit.point;
                Transform trans = UICamera.currentCamera.transform;
                mPlane = new Plane((mPanel != null) ? mPanel.cachedTransform.rotation
                    * Vector3.back : trans.rotation * Vector3.back, mLastPos);
                setPos();
            }

            if (!pressed)
            {
                //check its current pos and pick the nearest wanted position
                currentDis = 10000;
                // Strict less-than keeps the first of equally near points, and an empty wantedPos
                // leaves currentPosLevel unchanged.
                for (int i = 0; i < wantedPos.Length; i++)
                {
                    if (Vector2.Distance(wantedPos[i],
                        new Vector2(target.localPosition.x, target.localPosition.y)) < currentDis)
                    {
                        currentDis = Vector2.Distance(wantedPos[i],
                            new Vector2(target.localPosition.x, target.localPosition.y));
                        currentPosLevel = i;
                    }
                }
                StartCoroutine("SpringPositionUpdate");
            }
        }
		GameFuncShow.Instance.FuncShowLogic();
    }

    void setPos()
    {
        // BasedOnDelta lets NGUI decide from the distance moved whether this touch still counts as
        // a click.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
        float dist = 0f;
        // A ray parallel to the plane misses it, and the knob then stays where it was for this
        // event.
        if (mPlane.Raycast(ray, out dist))
        {
            Vector3 currentPos = ray.GetPoint(dist);
            mLastPos = currentPos;

            if (currentAxis == AxisType.Normal)
            {
                target.position = currentPos;
                // ClampMagnitude works on the whole local offset. With ClampRadius 100, (120, 50)
                // has length 130 and becomes about (92.3, 38.5), which gives joystick values of
                // about 0.923 and 0.385; z is forced to 0.
                target.transform.localPosition = new Vector3(Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).x, Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).y, 0);
                joyStickPosX = target.transform.localPosition.x * posDivision;
                joyStickPosY = target.transform.localPosition.y * posDivision;
            }
            else if (currentAxis == AxisType.OnlyX)
            {
                target.position = new Vector3(currentPos.x, target.position.y, target.position.z);
                // The clamp still measures the full offset, so a nonzero local y reduces how far x
                // may travel.
                target.transform.localPosition = new Vector3(Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).x, target.localPosition.y, 0);
                joyStickPosX = target.transform.localPosition.x * posDivision;
                joyStickPosY = 0;
            }
            else if (currentAxis == AxisType.OnlyY)
            {
                target.position = new Vector3(target.position.x, currentPos.y, target.position.z);
                target.transform.localPosition = new Vector3(target.localPosition.x, Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).y, 0);
                joyStickPosX = 0;
                joyStickPosY = target.transform.localPosition.y * posDivision;
            }
        }
		GameFuncShow.Instance.FuncShowLogic();
    }

    public void resetPos()
    {
        mPressed = false;
        mMomentum = Vector3.zero;
        // Momentum is zeroed as well, so LateUpdate does not drift the knob away after
        // recentering.
        if (target != null) target.localPosition = Vector3.zero;
        joyStickPosX = 0;
        joyStickPosY = 0;
    }

    IEnumerator SpringPositionUpdate()
    {
        yield return null;
    }


    void Start()
    {
        posDivision = 1.0f / ClampRadius;
        for (int i = 0; i < this.wantedPos.Length; i++)
        {
            wantedPos[i] = new Vector2(wantedPos[i].x, wantedPos[i].y);
        }
		GameFuncShow.Instance.FuncShowLogic();
    }
}
