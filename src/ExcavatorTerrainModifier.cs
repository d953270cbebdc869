/*
 * Runs a digging bucket as a small state machine driven by the angle of its parent. FixedUpdate
 * reads the parent's local X angle to open or close the bucket, and each state change resets
 * subtractFactor and HasHeightRequirement from sandAmount and from whether the bucket is over a
 * truck. A closed bucket digs until it holds maxSand. An open bucket with sand either works the
 * terrain with a negative factor or, when a DumpTarget is set, pours 0.2 per physics step into it.
 * OnTerrainModified keeps sandAmount between 0 and maxSand and sizes the sand mesh and overflow
 * effect to match.
 */
using UnityEngine;

public class ExcavatorTerrainModifier : TerrainModifier
{
    [System.Serializable]
    public enum BucketType
    {
        Excavator,
        Loader
    }
    private enum BucketState
    {
        BucketClosed,
        BucketOpen,
        CollectingSand,
        Full,
        Empty
    }

    public BucketType myBucketType;
    public ParticleSystem DumpEffect;
    public GameObject OverflowEffect;
    public Transform SandMesh;

    /// <summary>
    /// Backing field for bucketState; writing it directly skips OnBucketStateChanged, so none of
    /// the digging settings are reapplied.
    /// </summary>
    [SerializeField]
    private BucketState bs = BucketState.BucketOpen;

    private bool InTruck = false;
    private float sandAmount = 0;
    private DumpTarget curTarget;
    public float maxSand = 5f;

    /// <summary>
    /// Assigning through this property, as OnBucketOpen and OnBucketClose do, is what reapplies
    /// subtractFactor, the height requirement and the dump effect.
    /// </summary>
    private BucketState bucketState
    {
        get
        {
            return bs;
        }
        set
        {
            bs = value;
            OnBucketStateChanged();
        }
    }

    private void OnBucketStateChanged()
    {
        // While the modifier is disabled, the new state is still stored, but subtractFactor and
        // the effects are left as they were.
        if (!_isEnabled)
        {
            return;
        }

        if (bucketState == BucketState.BucketOpen)
        {
            if (sandAmount > 0)
            {
                if (!InTruck)
                {
                    // Outside a truck the negative factor works the terrain the opposite way to
                    // digging; over a truck the terrain is left alone and FixedUpdate does the
                    // pouring into curTarget.
                    subtractFactor = -terrainSubtractFactor;
                }
                else
                {
                    subtractFactor = 0f;
                }
                if (DumpEffect != null)
                {
                    DumpEffect.Play();
                }
            }
            else
            {
                subtractFactor = 0f;

                if (SandMesh != null && SandMesh.gameObject.activeSelf)
                    SandMesh.gameObject.SetActive(false);
            }

            HasHeightRequirement = false;
        }
        else if (bucketState == BucketState.BucketClosed)
        {
            // sandAmount is clamped to maxSand, so a full bucket still passes this test on
            // closing; the next OnTerrainModified call clamps it again and switches digging off.
            if(sandAmount <= maxSand)
            {
                subtractFactor = terrainSubtractFactor;
                HasHeightRequirement = true;
            }
            else
            {
                subtractFactor = 0;
                HasHeightRequirement = false;
            }

            if (DumpEffect != null)
            {
                DumpEffect.Stop();
            }     
        }
    }
    public void OnBucketOpen()
    {
        bucketState = BucketState.BucketOpen;
    }
    public void OnBucketClose()
    {
        bucketState = BucketState.BucketClosed;
    }
    public void ToggleInTruck(bool state, DumpTarget target = null)
    {
        InTruck = state;
        curTarget = target;        
    }
    protected override void OnTerrainModified(float amount)
    {        
        sandAmount += amount;
        
        // Clamps to 0..maxSand. For example, with maxSand 5, a sandAmount of 4.8 and an amount of
        // 0.5, the total of 5.3 becomes 5; if the bucket is closed at that moment, digging stops.
        if(sandAmount >= maxSand)
        {
            sandAmount = maxSand;            
            if(bucketState == BucketState.BucketClosed)
            {
                subtractFactor = 0;
                HasHeightRequirement = false;
            }
        }
        else if (sandAmount < 0)
        {
            sandAmount = 0;
            // Running empty while open also ends the dump and stops its effect.
            if (bucketState == BucketState.BucketOpen)
            {
                subtractFactor = 0;
                HasHeightRequirement = false;
                if (DumpEffect != null)
                {
                    DumpEffect.Stop();
                }
            }
        }

        if (SandMesh != null)
        {
            SandMesh.gameObject.SetActive(sandAmount != 0);
            // The Z scale is the fill fraction, so 2.5 of 5 gives 0.5, and the mesh is hidden at
            // exactly 0.
            SandMesh.localScale = new Vector3(SandMesh.localScale.x, SandMesh.localScale.y, sandAmount / maxSand);
        }

        if (OverflowEffect != null)
        {
            // The overflow effect shows from half full onward, which is 2.5 and above when maxSand
            // is 5.
            OverflowEffect.SetActive((sandAmount >= maxSand/2));
        }
    }

    void FixedUpdate()
    {
        

        // Euler angles run from 0 to 360, so 180 splits the parent's tilt into a closing half and
        // an opening half; each test fires only when the state would actually change.
        if (myBucketType == BucketType.Excavator)
        {
            if (bucketState != BucketState.BucketClosed && transform.parent.localEulerAngles.x < 180f)
            {
                OnBucketClose();
            }

            if (bucketState == BucketState.BucketClosed && transform.parent.localEulerAngles.x > 180f)
            {
                OnBucketOpen();
            }
        }
        else if (myBucketType == BucketType.Loader)
        {
            // A loader bucket is open only while its parent's X angle lies within 50 to 90
            // inclusive, and is closed anywhere else.
            if (bucketState != BucketState.BucketClosed && (transform.parent.localEulerAngles.x < 50f || transform.parent.localEulerAngles.x > 90f))
            {
                OnBucketClose();
            }

            if (bucketState == BucketState.BucketClosed && transform.parent.localEulerAngles.x >= 50f && transform.parent.localEulerAngles.x <= 90f)
            {
                OnBucketOpen();
            }
        }       

        

        // Pouring needs an open bucket, some sand and a target set by ToggleInTruck. At 0.2 per
        // physics step, a full load of 5 takes 25 steps.
        if (bucketState == BucketState.BucketOpen && sandAmount > 0 && curTarget != null)
        {
            float q = 0.2f; 
               
            sandAmount -= q;
            if (sandAmount <= 0)
            {
                sandAmount = 0;
                if (DumpEffect != null)
                {
                    DumpEffect.Stop();
                }

                if (SandMesh != null)
                    SandMesh.gameObject.SetActive(false);
            }
            curTarget.GiveSand(q);

            if(OverflowEffect != null)
            {
                OverflowEffect.SetActive((sandAmount >= maxSand / 2));
            }
        }
    }
}
