/*
 * Controls a car's speed along a spline by changing the velocity of its SplineController. Each
 * Accelerate or Brake call adds or removes a fixed amount scaled by the multiplier, not by time,
 * then clamps the result to 0..TopSpeed. Example: with Acceleration 2, a velocity of 9 and
 * TopSpeed 10, the result is 11 clamped to 10. Start must run before these calls, and Release
 * turns gravity back on and stops the spline movement.
 */
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;

[RequireComponent(typeof(FluffyUnderware.Curvy.Controllers.SplineController))]
public class CurvyLineFollow : MonoBehaviour, IMover
{

    public LineMovementState State { get; set; }

    public float Speed
    {
        get
        {
            return velocity;
        }
    }

    public float TopSpeed = 10f;
    public float Acceleration;
    public float BrakeAcceleration;
    float velocity;
    SplineController sc;
    Rigidbody rb;
    DebtCollector dc;

    public void Accelerate(float multiplier = 1)
    {
        velocity += Acceleration * multiplier;
        velocity = Mathf.Clamp(velocity, 0, TopSpeed);
        sc.Speed = velocity;
    }

    public void Brake(float multiplier = 1)
    {
        velocity -= BrakeAcceleration * multiplier;
        velocity = Mathf.Clamp(velocity, 0, TopSpeed);
        sc.Speed = velocity;
    }

    public void Stop(float multiplier = 1)
    {
        sc.Speed = velocity = 0;
    }

    private void Start()
    {
        sc = GetComponent<SplineController>();
        State = LineMovementState.Moving;
        rb = GetComponent<Rigidbody>();
        if (rb != null) rb.useGravity = false;
    }

    public void Release()
    {
        if (rb != null) rb.useGravity = true;
        sc.enabled = false;
    }
}
