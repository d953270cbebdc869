using UnityEngine;

public class RandomGOPicker : MonoBehaviour
{

    public Transform Root;
    public GameObject[] Bodies;
    public Vector3 PosOffset;

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Replaces the first child of Root with a randomly chosen body, each body equally likely.
    /// </summary>
    void Init()
    {
        if (Root == null || Bodies == null || Bodies.Length == 0)
            return;

        if(Root.childCount > 0)
        {
            // Destroy old one
            Destroy(Root.GetChild(0).gameObject);
        }
        
        // instantiate new one
        GameObject go = Instantiate(Bodies[UnityEngine.Random.Range(0, Bodies.Length)]);
        go.transform.rotation = Root.transform.rotation * Quaternion.Euler(0, 0, -3);
        go.transform.position = Root.transform.position + PosOffset;
        // Rotation, position and scale are set in world space before parenting, so SetParent keeps
        // them.
        go.transform.localScale = new Vector3(2, 2, 2);
        go.transform.SetParent(Root);
    }
}
