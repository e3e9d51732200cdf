/*
 * Rotates the object from look-input axes by accumulating pitch and yaw, clamping pitch to ±90°
 * and easing toward that target each frame.
 */
using UnityEngine;
using ControlFreak2;

public class MouseLook : MonoBehaviour
{
    [SerializeField]
    private Axis axis = Axis.X_AND_Y;

    float sensitivity = 5;

    float minimumY = -90;
    float maximumY = 90;

    Vector2 angles = Vector2.zero;

    void Start()
    {
        angles = transform.eulerAngles;
        // eulerAngles reads 0..360: a slight upward tilt is 350, which is -10 for the clamp.
        if (angles.x > 180) angles.x -= 360;
    }

    void Update()
    {
        var x = CF2Input.GetAxis("Mouse X");
        var y = -CF2Input.GetAxis("Mouse Y");
     
        // Vertical input drives Euler x (pitch) and horizontal input drives Euler y (yaw).
        var delta = new Vector2(y, x);

        angles += delta * sensitivity;
        angles.x = Mathf.Clamp(angles.x, minimumY, maximumY);

        // Copying the current angle back freezes that component, so only the other follows input.
        if (axis == Axis.Y) angles.x = transform.localEulerAngles.x;
        if (axis == Axis.X) angles.y = transform.localEulerAngles.y;

        var targetRotation = Quaternion.Euler(angles);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, 25 * Time.deltaTime);
    }
}
