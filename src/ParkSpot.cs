/*
 * A parking objective that judges a car staying inside its trigger. The car counts as fully in
 * only while every ParkHitBox reports isTriggerd, and as parked well only if its root faces within
 * about 26 degrees of the spot's forward direction. Good parking turns the spot green and starts
 * the optional ParkTimer, whose completion calls SetToComplete. A wrong heading stops the timer,
 * and leaving the trigger resets the visuals and stops the timer as well.
 */
using UnityEngine;

public class ParkSpot : MissionObjective
{
    public Color goodParkedColor = Color.green;
    public Color badParkedColor = Color.yellow;
    public Color notParkedColor = Color.red;

    public ParkHitBox[] ParkHitBox;
    public MeshRenderer[] meshRenderer;

    public GameObject ParkingText;
    protected ParkTimer timer;

    protected virtual void OnTriggerStay(Collider other)
    {
        // Only colliders tagged "Car" are judged.
        if (other.tag == "Car")
        {
            foreach (ParkHitBox hit in ParkHitBox)
            {
                // Partly inside counts as bad parking with wrongDirection false, so a timer that
                // is already running keeps counting.
                if (!hit.isTriggerd)
                {
                    BadParked(other, false);

                    return;
                }
            }

            // Both forward vectors have unit length, so the dot product is the cosine of the angle
            // between them; 0.9 corresponds to about 25.8 degrees.
            if (Vector3.Dot(other.transform.root.forward, transform.forward) > 0.9f)
            {
                GoodParked(other);
            }
            else
            {
                BadParked(other, true);
            }
        }
    }

    public override void Awake()
    {
        // The timer is optional. When present, its completion marks this objective complete.
        timer = GetComponent<ParkTimer>();
        if (timer != null)
            timer.onComplete = SetToComplete;
        // NotParked uses ParkingText, so that object must be assigned before Awake runs.
        NotParked();
    }

    private void OnEnable()
    {
        SetParkSpotColor(notParkedColor);
        SetParkSpotSilouette(notParkedColor, 1);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car")
        {
            // Exit resets the visuals, shows the text again and stops the timer.
            NotParked();
            if (timer != null)
            {
                timer.StopTimer();
            }
        }
    }

    protected virtual void OnDrawGizmos()
    {
        DebugExtension.DrawArrow(transform.position, transform.rotation * Vector3.forward, Color.green);

        // Raising the cube by 0.5 puts the base of a 1-unit-tall box at the spot's position.
        Matrix4x4 half_matrix = Matrix4x4.TRS(transform.position + new Vector3(0, 0.5f, 0), transform.rotation, Vector3.one);

        DebugExtension.DebugLocalCube(half_matrix, new Vector3(2, 1, 4), Color.green);
    }

    public void SetParkSpotColor(Color color)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer renderer in meshRenderer)
            {
                renderer.sharedMaterial.SetColor("_Color", color);
                renderer.sharedMaterial.SetColor("_Color2", color);
                renderer.sharedMaterial.SetColor("_Color3", color);
            }
        }
    }

    public void SetParkSpotSilouette(Color silouette, float aplha)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer renderer in meshRenderer)
            {
                renderer.sharedMaterial.SetColor("_Color3", silouette * aplha);
            }
        }
    }

    protected virtual void GoodParked(Collider other)
    {
        SetParkSpotColor(goodParkedColor);
        ParkingText.SetActive(false);

        // Checking isCounting keeps the countdown from restarting on every stay callback.
        if (timer != null && !timer.isCounting)
        {
            timer.StartTimer();
        }
    }

    protected virtual void BadParked(Collider other, bool wrongDirection)
    {
        if (timer != null)
        {
            if (wrongDirection)
            {
                timer.WrongParking();
            }
        }

        SetParkSpotColor(badParkedColor);
        ParkingText.SetActive(false);
    }

    protected virtual void NotParked()
    {
        SetParkSpotColor(notParkedColor);
        ParkingText.SetActive(true);
    }

    protected override void SetDescription()
    {

    }
}
