/*
 * A draggable cart kept between two marker transforms. On each drag it clamps x between them and
 * sets y either on the line joining them or within their y range. Its wheels spin with the
 * horizontal touch movement, and touch down and up start and stop the move sound and camera
 * dragging.
 */
using UnityEngine;

public class KuangChe : TouchItem
{
    public enum MoveType
    {
        line,
        area
    }

    public Transform left_Tf;
    public Transform right_Tf;
    public float wheelRotate;

    public bool freezeZ;

    public SoundType moveSound = SoundType.none;

    public MoveType moveType;

    private Transform lWheel;
    private Transform rWheel;

    private Vector3 lastPos;
    private AudioSourceItem sourceItem;

    protected override void Start()
    {
        base.Start();
        lWheel = FindHelper.FindChild(transform, "WheelL");
        rWheel = FindHelper.FindChild(transform, "WheelR");

        MyOnTouchDown.AddListener(() =>
        {

            offset = transform.position - startTouchPos_W;

            // The returned source is kept so touch up can stop this sound.
            sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(moveSound);

            lastPos = touchPos_W;

            if (dragMoveCam)
            {
                dragMoveCam.canMove = true;
            }
        });
        MyOnTouchUp.AddListener(() =>
        {
            MonoSingleton<AudioManager>.Instance.StopSound(sourceItem);
            if (dragMoveCam)
            {
                dragMoveCam.canMove = false;
            }
        });
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnTouchDrag()
    {
        OnKuangCheMove();

        if (transform.position.x > left_Tf.position.x && transform.position.x < right_Tf.position.x && lWheel != null)
        {
            // Turns only while the cart is strictly inside the markers, so the wheel stops at
            // either end.
            lWheel.Rotate(Vector3.back, (touchPos_W.x - lastPos.x) * wheelRotate);
        }

        float newX = Mathf.Clamp(transform.position.x, left_Tf.position.x, right_Tf.position.x);
        float newY = transform.position.y;
        switch (moveType)
        {
            case MoveType.line:
                // Linear interpolation: with left at (0,0) and right at (10,2), x=5 gives y=1. The
                // left and right x must differ.
                newY = (newX - left_Tf.position.x) / (right_Tf.position.x - left_Tf.position.x) * (right_Tf.position.y - left_Tf.position.y) + left_Tf.position.y;
                break;
            case MoveType.area:
                newY = Mathf.Clamp(transform.position.y, left_Tf.position.y, right_Tf.position.y);
                break;
        }
        // Unless freezeZ is set, z follows y, so a higher cart sits further back.
        transform.position = new Vector3(newX, newY, freezeZ ? transform.position.z : newY);
        lastPos = touchPos_W;

        if (rWheel != null)
        {
            // The right wheel copies the left wheel's rotation, so a WheelL child is needed
            // whenever WheelR exists.
            rWheel.rotation = lWheel.rotation;
        }
    }
    public virtual void OnKuangCheMove()
    {

    }
    void Reset()
    {
        // Unity calls Reset when the component is added, so new carts start movable.
        canMove = true;
    }
}
