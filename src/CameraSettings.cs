/*
 * Serializable camera placement values: yaw, pitch, distance, height and damping rates.
 */
using UnityEngine;

[System.Serializable]
public class CameraSettings
{
    public float yawAngle;
    public float distance = 10f;
    public float height = 2.5f;
    public float pitchAngle = -2.5f;
    public float rotationDamping = 3f;
    public float heightDamping = 2f;
}
