/*
 * Finds a route with the Pathfinding Seeker and draws it as a colour-graded LineRendererPro line.
 * Show stores the two ends and starts a path request, and OnPath, the Seeker's callback, rebuilds
 * both the drawn points and the cached points list. With AutoBetweenGO, ShowPath runs every 0.3
 * seconds and aims at InBetweenPoint while it is set, otherwise at TargetPoint. Update drops
 * InBetweenPoint once From is within 25 units of it, so the line then leads on to the final
 * target. Start fetches the Seeker, so Show only works after Start has run.
 */
using System;
using System.Collections.Generic;
using Pathfinding;
using TheKnightsOfUnity.LineRendererPro;

[UnityEngine.RequireComponent(typeof(TheKnightsOfUnity.LineRendererPro.LineRendererPro))]
public class LineNav : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it refers to the most recent LineNav to start and stays null before then.
    /// </summary>
    private static LineNav instance;
    public bool AutoBetweenGO = false;
    public bool NavEnabled = true;
    /// <summary>
    /// Values below 1 draw the whole path; otherwise only the first Limit path points are drawn.
    /// </summary>
    public int Limit = -1;
    private bool isrunning;
    public float Thickness = 1;
    public UnityEngine.Transform From; 
    public UnityEngine.Transform InBetweenPoint;
    public UnityEngine.Transform TargetPoint;
    public UnityEngine.Vector3 Offset;
    public int Roundness; 
    public UnityEngine.Color LineColor;
    public bool Reversecolor;
    UnityEngine.Vector3 from; 
    UnityEngine.Vector3 to;
    public UnityEngine.GameObject Pointer;

    LineRendererPro LineRenderer;  
    Seeker seeker; 
    /// <summary>
    /// Path points from the last callback, read by Target.
    /// </summary>
    List<UnityEngine.Vector3> points = new List<UnityEngine.Vector3>();


    public static LineNav Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Returns the last point of the last path drawn, or the requested end when no points are
    /// stored.
    /// </summary>
    public UnityEngine.Vector3 Target
    {
        get
        {
            if (points != null && points.Count > 0)
                return points[points.Count - 1];
            return to;
        }
    }

    public void Show(UnityEngine.Vector3 from, UnityEngine.Vector3 to)
    {
        this.from = from;
        this.to = to;
        seeker.StartPath(from, to); 
    }
     
    void Start()
    {
        LineRenderer = GetComponent<LineRendererPro>(); 
        seeker = GetComponent<Seeker>(); 
        // Path results arrive later through OnPath, not as a return value of StartPath.
        seeker.pathCallback = new OnPathDelegate(OnPath);

        if (AutoBetweenGO)
            InvokeRepeating("ShowPath", 0, 0.3f);
        instance = this;
    }

    public void Update()
    { 
        if (InBetweenPoint != null && TargetPoint != null)
            if (UnityEngine.Vector3.Distance(From.position, InBetweenPoint.position) < 25f)
                InBetweenPoint = null;
    }

    void OnPath(Path s)
    { 
        // Both lists are emptied on every result so points from an old path never mix with a new
        // one.
        LineRenderer.linePoints.Clear();
        points.Clear(); 
        if (NavEnabled)
        {
            // With Limit 5 and a 12-point path, Count is 5; with Limit -1 it is 12.
            int Count = (Limit >= 1 ? Math.Min(s.vectorPath.Count, Limit) : s.vectorPath.Count);

            for (int i = 0; i < Count; i++)
            {
                // With 4 points grad runs 0.25, 0.5, 0.75, 1, or 0.75 down to 0 when reversed;
                // alpha is reset after the multiply because it scales alpha too.
                float grad = (i + 1f) / Count;
                grad = Reversecolor ? 1 - grad : grad;
                UnityEngine.Color color = LineColor * grad;
                color.a = 1;
                points.Add(s.vectorPath[i]);

                LineRendererPro.LinePoint point = new LineRendererPro.LinePoint();

                point.position = s.vectorPath[i] + Offset;
                point.color = color;
                point.rounded = Roundness;
                point.width = Thickness;

                LineRenderer.linePoints.Add(point);
            }
            LineRenderer.UpdateMesh();
        }

        if (Pointer != null)
        {
            Pointer.SetActive(NavEnabled);
            // The pointer goes to the requested end point, not to the last path point.
            Pointer.transform.position = to;
        }
    }

    void ShowPath()
    {
        if (From == null || TargetPoint == null)
            return;
        if (TargetPoint == null)
            return;
        if (InBetweenPoint != null)
            Show(From.position, InBetweenPoint.position);
        else
            Show(From.position, TargetPoint.position);
    }
}
