/*
 * Collects sand dumped inside a trigger volume and reports progress toward a target amount. When a
 * collider with this object's tag and an ExcavatorTerrainModifier enters, the excavator is told
 * whether this target can take sand and the marker turns green; leaving clears that and turns it
 * yellow. GiveSand adds to the total, grows the sand mesh's height, reports the fill ratio and
 * fires the reached event once the total meets the target.
 */
using UnityEngine;
using UnityEngine.Events;
 
public class DumpTarget : MonoBehaviour 
{
    [System.Serializable]
    public class FloatEvent : UnityEvent<float> { }
    float curSand = 0.0f;
    [Header("Bucket collects a max of 5 for Excavator, 3 for Loader")]
    public float TargetSandAmount = 10;
    public UnityEvent OnDumpTargetReached;
    public FloatEvent OnDumpingSand;
    public Transform SandMesh;
    public MeshRenderer markerMesh;
    float startScale = 0.1f, endScale = 1.2f;

    private void Start()
    {
        if (SandMesh != null)
        {
            SandMesh.localScale = new Vector3(SandMesh.localScale.x, startScale, SandMesh.localScale.z);

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == gameObject.tag)
        {
            ExcavatorTerrainModifier excavator = other.GetComponent<ExcavatorTerrainModifier>();
            
            if(excavator != null)
            {
                excavator.ToggleInTruck(SandMesh != null, this);
                SetColor(Color.green);
            }

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == gameObject.tag)
        {
            ExcavatorTerrainModifier excavator = other.GetComponent<ExcavatorTerrainModifier>();
            if(excavator != null)
            {
                excavator.ToggleInTruck(false, null);
                SetColor(Color.yellow);
            }
        }
    }

    public void GiveSand(float sand)
    {
        curSand += sand;
        if (SandMesh != null)
        {
            // Height rises linearly from 0.1 to 1.2 with the fill ratio and is capped at 1.2; with
            // a target of 10 and 5 collected, 0.1 + 1.1 × 0.5 = 0.65.
            SandMesh.localScale = new Vector3(SandMesh.localScale.x, Mathf.Min(startScale + (endScale - startScale) * (curSand / TargetSandAmount), endScale), SandMesh.localScale.z);
        }
        if (OnDumpingSand != null)
        {
            OnDumpingSand.Invoke(curSand / TargetSandAmount);
        }
        if (curSand >= TargetSandAmount)
        {
            // Clamped so the stored total does not exceed the target after this call.
            curSand = TargetSandAmount;
            DumpTargetReached();

        }
        
    }
    void DumpTargetReached()
    {
        if (OnDumpTargetReached != null)
        {
            OnDumpTargetReached.Invoke();
        }
    }

    void SetColor(Color c)
    {
        markerMesh.material.SetColor("_Color", c);
        markerMesh.material.SetColor("_Color3", c);
    }
}
