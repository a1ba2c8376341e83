/*
 * Keeps a box collider upright under the motorbike. While the race runs, each physics step copies
 * only the motor's yaw and snaps back to the parent's origin. setColliderSize narrows the box for
 * a crash and zeroes its local rotation, and reset restores the normal width.
 */
using UnityEngine;

public class FreezeCollider : MonoBehaviour {
    public BoxCollider boxCol;
    public Transform motor;

    /// <summary>
    /// The crash box is narrower in x, 0.3 against 0.7, with the same height and length.
    /// </summary>
    private Vector3 crashColliderSize = new Vector3(0.3f, 1.0f, 2.0f);
    private Vector3 normalColliderSize = new Vector3(0.7f, 1.0f, 2.0f);

    private Transform myTransform;

    void Start()
    {
        myTransform = transform;
        setColliderSize(false);
    }

    void FixedUpdate()
    {
        if (GameController.instance.startRace)
        {
            // Dropping pitch and roll keeps the box level while the bike leans.
            myTransform.eulerAngles = new Vector3(0.0f, motor.eulerAngles.y, 0.0f);
            myTransform.localPosition = Vector3.zero;
        }
    }

    public void reset()
    {
        setColliderSize(false);
    }

    public void setColliderSize(bool isCrash)
    {
        if (isCrash)
        {
            myTransform.localEulerAngles = Vector3.zero;
            boxCol.size = crashColliderSize;
        }
        else
        {
            boxCol.size = normalColliderSize;
        }
    }
}
