/*
 * A parking spot objective. While it is active, a car staying in its trigger is checked against
 * every ParkHitBox and against the spot's facing: all boxes touched and a matching heading count
 * as good parking, anything else as bad parking. Good parking starts a countdown that completes
 * the objective after maxCount ticks of delay seconds; bad parking or the car leaving stops and
 * resets it. The spot's material colours and the ParkingText object show the current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkingObjective : MissionObjective
{
    public ParkHitBox[] ParkHitBox;
    public MeshRenderer[] meshRenderer;
    public GameObject ParkingText;
    /// <summary>
    /// Guards StartTimer, since OnTriggerStay fires every physics step and would otherwise start a
    /// new countdown each time.
    /// </summary>
    public bool isCounting { get; protected set; }
    protected ParkTimer timer;
    public int count = 0;
    public Color goodParkedColor = Color.green;
    public Color badParkedColor = Color.yellow;
    public Color notParkedColor = Color.red;
    public float delay = 1f;
    public int maxCount = 3;
    private Coroutine countDownRoutine;

    protected virtual void OnTriggerStay(Collider other)
    {
        if (CheckCurrentObjective(MissionObjectiveState.Active))
        {
            if (other.tag == "Car")
            {
                for (int i = 0; i < ParkHitBox.Length; i++)
                {
                    // Any untouched hit box means bad parking, reported without the direction
                    // test.
                    if (!ParkHitBox[i].isTriggerd)
                    {
                        BadParked(other, false);
                        return;
                    }
                }
                // A dot product above 0.9 means the car's root faces within about 25.8 degrees of
                // the spot's forward.
                if (Vector3.Dot(other.transform.root.forward, transform.forward) > 0.9f)
                    GoodParked(other);
                else
                    BadParked(other, true);
            }
        }
        else
            return;
    }

    protected override void Init()
    {
        base.Init();
        NotParked();
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();
        // Deactivating the object also stops its trigger callbacks.
        gameObject.SetActive(false);
    }

    protected override void ObjectiveActive()
    {
        // Activated before the base call, so OnEnable has already reset the colours by then.
        gameObject.SetActive(true);
        base.ObjectiveActive();
    }

    protected override void ObjectiveComplete()
    {
        base.ObjectiveComplete();
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        SetParkSpotColor(notParkedColor);
        SetParkSpotSilouette(notParkedColor, 1.0f);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car")
        {
            NotParked();
        }
    }

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), "icon_target.png", true);
        DebugExtension.DrawArrow(transform.position, transform.rotation * Vector3.forward, Color.green);
        DebugExtension.DebugLocalCube(Matrix4x4.TRS(transform.position + new Vector3(0, 0.5f, 0), transform.rotation, Vector3.one), new Vector3(2f, 1f, 4f), Color.green);
    }

    public void SetParkSpotColor(Color color)
    {
        if (meshRenderer != null)
            {
            for (int i = 0; i < meshRenderer.Length; i++)
            {
                // sharedMaterial changes the material asset itself, so every renderer using it
                // changes colour too.
                meshRenderer[i].sharedMaterial.SetColor("_Color", color);
                meshRenderer[i].sharedMaterial.SetColor("_Color2", color);
                meshRenderer[i].sharedMaterial.SetColor("_Color3", color);

            }
        }
    }

    public void SetParkSpotSilouette(Color silouette, float aplha)
    {
        if (meshRenderer != null)
        {
            for (int i = 0; i < meshRenderer.Length; i++)
            {
                // Multiplying a Color scales all four channels, alpha included.
                meshRenderer[i].sharedMaterial.SetColor("_Color3", silouette * aplha);
            }
        }
    }

    protected virtual void GoodParked(Collider other)
    {
        SetParkSpotColor(goodParkedColor);
        ParkingText.SetActive(false);
        // Ignored while a countdown is already running, so staying parked does not restart it.
        StartTimer();
    }

    protected virtual void BadParked(Collider other, bool wrongDirection)
    {
        StopTimer();
        SetParkSpotColor(badParkedColor);
        ParkingText.SetActive(false);
    }

    protected virtual void NotParked()
    {
        SetParkSpotColor(notParkedColor);
        ParkingText.SetActive(true);
        StopTimer();
    }

    public virtual void StartTimer()
    {
        if (!isCounting)
        {
            isCounting = true;
            countDownRoutine = StartCoroutine(CountDown());
        }
    }

    public virtual void StopTimer()
    {
        // Cleared before the coroutine is stopped; CountDown also checks this flag on each pass.
        isCounting = false;
        count = 0;
        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
            countDownRoutine = null;
        }
    }

    protected virtual IEnumerator CountDown()
    {
        // With delay 1 and maxCount 3, the car must stay well parked for about 3 seconds.
        while (count < maxCount)
        {
            if (isCounting == false)
                { count = 0; yield break; }
            yield return new WaitForSeconds(delay);
            count++;
        }
        count = 0;
        // Completes only after the full count; an interruption resets count to 0.
        SetObjectiveState(MissionObjectiveState.Complete);
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "推动下一个目标";
    }
}
