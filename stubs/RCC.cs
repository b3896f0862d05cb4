// Stand-in for the vehicle-controller asset (RCCCarControllerV2) and its chase camera (RCCCarCamera): the
// fields that the game's scripts set, and the controller's answer to the "Reset" message. Nothing drives
// the vehicle, and the camera does not follow it.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;
    public float brakeInput;
    public float handbrakeInput;
    public AudioClip asphaltSkidClip;
    public AudioClip grassSkidClip;
    public AudioClip sandSkidClip;
    public AudioClip brakeClip;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;

    /// <summary>Stands the vehicle upright where it is, its heading kept, and stops its body.</summary>
    void Reset()
    {
        Vector3 heading = transform.forward;
        heading.y = 0f;
        transform.rotation = Quaternion.LookRotation(heading, Vector3.up);
        var body = GetComponent<Rigidbody>();
        if (body != null)
            body.velocity = body.angularVelocity = Vector3.zero;
    }
}

public class RCCCarCamera : MonoBehaviour { }
