/*
 * Turns this object's local rotation from drag input that falls inside a rectangle covering all
 * but the right 15% of the screen. Outside the Windows editor, input comes from the first touch's
 * movement since the last frame; in that editor it comes from the mouse axes while the left button
 * is held. Yaw (rotationX) and pitch (rotationY) build up across frames, are clamped by
 * ClampAngle, and are combined with the rotation that Start captures. The axes field decides
 * whether both angles or only one is applied. Start must run before the first drag so that
 * originalRotation is set.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLock : MonoBehaviour
{
    /// <summary>
    /// MouseXAndY applies yaw and pitch, MouseX applies yaw only, and any other value applies pitch
    /// only.
    /// </summary>
    public RotationAxes axes;

    public float sensitivityX;

    public float sensitivityY;

    public float minimumX;

    public float maximumX;

    public float minimumY;

    public float maximumY;

    /// <summary>
    /// Accumulated angles in degrees, not per-frame changes, so each frame rebuilds the rotation
    /// from the total.
    /// </summary>
    public float rotationX;

    public float rotationY;

    public Quaternion originalRotation;

    private Rect rectRotate;

    public MouseLock()
    {
        this.axes = RotationAxes.MouseXAndY;
        this.sensitivityX = 0.5f;
        this.sensitivityY = 0.5f;
        // A yaw range of ±360 lets ClampAngle's wrap do the work, while pitch is held within ±20
        // degrees.
        this.minimumX = -360f;
        this.maximumX = 360f;
        this.minimumY = -20f;
        this.maximumY = 20f;
    }

    public virtual void Update()
    {
        // The drag area leaves out the right 15% of the screen; on a 1920-wide screen it spans x
        // from 0 to 1632. Its size follows the screen's on every frame.
        this.rectRotate = new Rect(0f, 0f, Screen.width - Screen.width * 0.15f, Screen.height);
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            // Every platform except the Windows editor takes this branch, and only touch 0 is
            // read. Its delta is in pixels since the last frame, so a 40-pixel drag to the right
            // adds 20 degrees of yaw at sensitivity 0.5.
            if (Input.touchCount > 0 && this.rectRotate.Contains(Input.GetTouch(0).position))
                if (this.axes == RotationAxes.MouseXAndY)
                {
                    this.rotationX += Input.GetTouch(0).deltaPosition.x * this.sensitivityX;
                    this.rotationY += Input.GetTouch(0).deltaPosition.y * this.sensitivityY;
                    this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                    this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                    Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
                    // Rotating about -right by rotationY gives the same result as the pitch-only
                    // branch's AngleAxis(-rotationY, right).
                    Quaternion yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
                    // Yaw is applied in the original frame first, then pitch about the yawed local
                    // right axis, so tilting never changes the horizontal turn axis.
                    this.transform.localRotation = this.originalRotation * xQuaternion * yQuaternion;
                }
                else if (this.axes == RotationAxes.MouseX)
                {
                    this.rotationX += Input.GetTouch(0).deltaPosition.x * this.sensitivityX;
                    this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                    Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
                    this.transform.localRotation = this.originalRotation * xQuaternion;
                }
                else
                {
                    this.rotationY += Input.GetTouch(0).deltaPosition.y * this.sensitivityY;
                    this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                    Quaternion yQuaternion = Quaternion.AngleAxis(-this.rotationY, Vector3.right);
                    this.transform.localRotation = this.originalRotation * yQuaternion;
                }
        }
        else if (this.rectRotate.Contains(Input.mousePosition) && Input.GetMouseButton(0))
            if (this.axes == RotationAxes.MouseXAndY)
            {
                this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
                this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
                this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
                Quaternion yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
                this.transform.localRotation = this.originalRotation * xQuaternion * yQuaternion;
            }
            else if (this.axes == RotationAxes.MouseX)
            {
                this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
                this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
                this.transform.localRotation = this.originalRotation * xQuaternion;
            }
            else
            {
                this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
                this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                Quaternion yQuaternion = Quaternion.AngleAxis(-this.rotationY, Vector3.right);
                this.transform.localRotation = this.originalRotation * yQuaternion;
            }
    }

    public virtual void Start()
    {
        // Freezing rotation keeps the physics engine from turning the body, so only this script
        // sets the orientation.
        if (this.rigidbody)
            this.rigidbody.freezeRotation = true;
        // Captured once, and every later rotation is relative to it.
        this.originalRotation = this.transform.localRotation;
    }

    /// <summary>
    /// Wraps the angle by one turn and then clamps it. With a range of ±360, an angle of 370
    /// becomes 10. With ±20, 370 becomes 10 and stays 10, while 25 clamps to 20.
    /// </summary>
    public virtual float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
