// Stand-in for the UnityCar package's CarController, with no vehicle physics: it finds the car's
// Rigidbody and Drivetrain, and each FixedUpdate reads the inputs through GetInput, as the package
// does, and keeps them.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
    public int gear = 1;
}

public abstract class CarController : MonoBehaviour
{
    public Rigidbody body;
    public Drivetrain drivetrain;

    public float throttle;
    public float brake;
    public float steering;
    public float handbrake;
    public float clutch;
    public bool startEngine;
    public int targetGear;

    protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput,
                                     out float clutchInput, out bool startEngineInput, out int targetGear);

    void Awake()
    {
        body = GetComponent<Rigidbody>();
        drivetrain = GetComponent<Drivetrain>();
    }

    void FixedUpdate()
    {
        GetInput(out throttle, out brake, out steering, out handbrake, out clutch, out startEngine, out targetGear);
    }
}
