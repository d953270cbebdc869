/*
 * Spawns copies of a car prefab at a start point on a Curvy spline at timed intervals, but only
 * while the player is within a distance ring around the spawner. The ring check runs in the
 * trigger callbacks when an object tagged "RadiusCollider" stays in or leaves the trigger, and it
 * sets Running, which Update reads. Cars on an open spline are returned when they reach its end:
 * their DebtCollector hands them to PoolObject, which deactivates them and stacks them. Update
 * reuses a pooled car before it creates a new one, and MaxSpawn caps only the newly created ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy;

public class CarSplineSpawner : MonoBehaviour
{
    /// <summary>
    /// Only LastUsedInterval is ever returned. It is rolled again only on spawns after the first,
    /// and only when RecalculateEachSpawn is set. Otherwise it keeps its inspector value; with the
    /// default 0, a car would spawn on every running frame.
    /// </summary>
    [System.Serializable]
    public class RandomIntervalHandler
    {
        public bool IsEnabled = false;
        public bool RecalculateEachSpawn = false;
        public float MinInterval = 0;
        public float MaxInterval = 0;
        public float LastUsedInterval = 0;

        public float GetInterval()
        {
            // Unity's float Random.Range can return either bound.
            return Random.Range(MinInterval, MaxInterval);
        }
    }

    public bool Running = false;
    public bool IgnoreY = true;
    public CurvySpline Spline;
    public GameObject Car;
    /// <summary>
    /// A value of 0 or less means no limit; a positive value caps how many cars are created, and
    /// reused pooled cars are not counted.
    /// </summary>
    public int MaxSpawn = -1;
    /// <summary>
    /// When this is false and the cap is reached, Update stops entirely, even if pooled cars are
    /// waiting.
    /// </summary>
    public bool ContinueWithPool = true;
    public Transform StartPoint;
    public float SpawnInterval = 3;
    public RandomIntervalHandler RandomInterval = new RandomIntervalHandler();
    float delta = 0;
    public Transform SpawnRoot;
    int spawnCount = 0;
    public float MaxDistanceActivation = 200;
    public float MinDistanceActivation = 100;
    GameObject player;

    private void Start()
    {
        SpawnInterval = GetInterval(true);
        // Starts the timer just under the interval, so the first spawn comes about 0.1 seconds of
        // running time after activation; for example, an interval of 3 gives a start of 2.9.
        delta = SpawnInterval - 0.1f;
    }

    Stack<GameObject> pool;

    /// <summary>
    /// The stack is created on first use. Each call pushes an entry, so pooling the same object
    /// twice puts it in the stack twice.
    /// </summary>
    public void PoolObject(GameObject gameObject)
    {
        if(pool == null)
        {
            pool = new Stack<GameObject>();
        }

        gameObject.SetActive(false);
        pool.Push(gameObject);
    }

    /// <summary>
    /// Compares squared horizontal distances to avoid a square root. Example: with Min 100 and Max
    /// 200, a player 150 away sets Running, while one 250 or 50 away clears it. Both bounds are
    /// strict.
    /// </summary>
    void OnTriggerStay(Collider c)
    {
        if(c.gameObject.tag == "RadiusCollider")
        {
            if(player == null)
            {
                player = GameObject.FindGameObjectWithTag("Player");
            }

            var pos = player.transform.position - transform.position;

            if (IgnoreY) pos.y = 0;
            if (pos.sqrMagnitude > MinDistanceActivation * MinDistanceActivation && pos.sqrMagnitude < MaxDistanceActivation * MaxDistanceActivation)
                Running = true;
            else
                Running = false;
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "RadiusCollider")
        {
            Running = false;
        }
    }

    void Update()
    {
        if (Spline == null || (spawnCount >= MaxSpawn && MaxSpawn > 0 && ContinueWithPool == false) || !Running)
            return;
        
        delta += Time.deltaTime;

        if (delta > SpawnInterval)
        {
            delta = 0;
            SpawnInterval = GetInterval(false);

            GameObject go = null;
            SplineController sc = null;

            // A pooled car is returned without repeating the spline and collector setup, which it
            // received when it was first created.
            if (pool != null && pool.Count > 0)
            {
                go = pool.Pop();
                go.SetActive(true);
            }
            else if(MaxSpawn <= 0 || spawnCount < MaxSpawn)
            {
                // spawnCount only advances when there is a cap, so with no limit it stays 0.
                if(MaxSpawn > 0)
                    spawnCount++;
                go = Instantiate(Car);
                sc = go.GetComponent<SplineController>();
                sc.Spline = Spline;

                // Add DebtCollector
                var col = go.GetComponent<DebtCollector>();
                if (col == null)
                {
                    col = go.AddComponent<DebtCollector>();
                }

                go.GetComponent<DebtCollector>().spawner = this;

                // Add a listener to the spline, when the car reaches the end it gets pooled
                // via its DebtCollector
                if (sc != null && !sc.Spline.Closed)
                    sc.OnEndReached.AddListener((CurvySplineMoveEventArgs e) => 
                    {
                        // Go deactivated                        
                        if (col != null)
                            col.Collect();
                    });
            }

            if (go != null)
            {
                if(SpawnRoot != null)
                    go.transform.SetParent(SpawnRoot);
                
                go.transform.position = StartPoint.position;

                // Pooled cars reach this point without a controller reference, so it is looked up
                // here.
                if (sc == null)
                    sc = go.GetComponent<SplineController>();

                // Make sure the spline controller is initialized
                if (!sc.IsInitialized)
                {
                    sc.Prepare();
                }

                // Start where the start point is
                var initialPos = sc.Spline.GetNearestPointTF(StartPoint.position) * sc.Spline.Length;
                sc.InitialPosition = initialPos;
                sc.Position = initialPos;
            }
            else
            {
                // No car was available, because the cap was reached and the pool is empty; the
                // large delta makes the next frame try again at once, so attempts repeat every
                // frame until a car is pooled.
                delta = 9999;
            }
        }
    }

    /// <summary>
    /// With random intervals off, this returns the current SpawnInterval unchanged.
    /// </summary>
    float GetInterval(bool firstTime)
    {
        if(RandomInterval != null && RandomInterval.IsEnabled)
        {
            if(!firstTime && RandomInterval.RecalculateEachSpawn)
            {
                RandomInterval.LastUsedInterval = RandomInterval.GetInterval();
            }

            return RandomInterval.LastUsedInterval;
        }

        return SpawnInterval;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position + new Vector3(0, 1, 0), "CarSpawn.png");

        if (StartPoint != null)
        {
            Gizmos.DrawIcon(StartPoint.position + new Vector3(0, 1, 0), "CarSpawnNode.png");
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(transform.position + new Vector3(0, 1, 0), StartPoint.position + new Vector3(0, 1, 0));
        }

        Gizmos.color = Color.grey;
        Gizmos.DrawCube(transform.position, Vector3.one);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, Vector3.one);

        // The line points toward the player, and its length is the width of the activation ring,
        // Max minus Min.
        if(player != null)
        {
            // min / max distance activation
            var pos = player.transform.position - transform.position;
            pos.Normalize();
            pos *= (MaxDistanceActivation - MinDistanceActivation);
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position, transform.position + pos);
        }
    }
}
