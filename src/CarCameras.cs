/*
 * Each LateUpdate moves _moving toward 1 or 0 at SwitchSpeed per second, blends every
 * CameraSettings value by it, eases the camera's yaw and height toward the target's, and then sets
 * the camera distance behind the target along that yaw, looking at the target and tilted by pitch.
 */
using UnityEngine;

/// <summary>
/// Follows Target from behind with StationarySettings, and blends to MovingSettings at SwitchSpeed
/// per second while VehicleRigidBody moves faster than SwitchCameraAtVelocity, back again when it
/// slows down.
/// </summary>
public class CarCameras : MonoBehaviour
{
    public Transform Target;
    public Rigidbody VehicleRigidBody;

    public CameraSettings StationarySettings;
    public CameraSettings MovingSettings;

    public float SwitchCameraAtVelocity = 2;
    public float SwitchSpeed = 1.5f;

    // 0 is stationary, 1 is moving.
    private float _moving;

    void LateUpdate()
    {
        if (Target == null || StationarySettings == null || MovingSettings == null)
            return;

        float speed = VehicleRigidBody != null ? VehicleRigidBody.velocity.magnitude : 0f;
        float direction = speed > SwitchCameraAtVelocity ? 1f : -1f;
        // Clamp01 keeps the blend within 0..1. For example, with SwitchSpeed 1.5 and deltaTime
        // 0.1, the blend moves 0.15 per frame, so a full switch takes 7 frames.
        _moving = Mathf.Clamp01(_moving + direction * SwitchSpeed * Time.deltaTime);

        float yaw = Mathf.Lerp(StationarySettings.yawAngle, MovingSettings.yawAngle, _moving);
        float distance = Mathf.Lerp(StationarySettings.distance, MovingSettings.distance, _moving);
        float height = Mathf.Lerp(StationarySettings.height, MovingSettings.height, _moving);
        float pitch = Mathf.Lerp(StationarySettings.pitchAngle, MovingSettings.pitchAngle, _moving);
        float rotationDamping = Mathf.Lerp(StationarySettings.rotationDamping, MovingSettings.rotationDamping, _moving);
        float heightDamping = Mathf.Lerp(StationarySettings.heightDamping, MovingSettings.heightDamping, _moving);

        // Damping times deltaTime is the share of the gap closed this frame. For example, damping
        // 3 at deltaTime 0.1 closes 30% of it.
        float currentYaw = Mathf.LerpAngle(transform.eulerAngles.y, Target.eulerAngles.y + yaw, rotationDamping * Time.deltaTime);
        float currentHeight = Mathf.Lerp(transform.position.y, Target.position.y + height, heightDamping * Time.deltaTime);

        Vector3 position = Target.position - Quaternion.Euler(0f, currentYaw, 0f) * Vector3.forward * distance;
        // The distance sets only the horizontal offset, because the eased height then replaces y.
        position.y = currentHeight;
        transform.position = position;
        transform.LookAt(Target);
        // Pitch is applied after LookAt, so it tilts the camera from the direction that faces the
        // target.
        transform.rotation *= Quaternion.Euler(pitch, 0f, 0f);
    }
}
