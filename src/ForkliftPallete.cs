/*
 * Tracks one pallet's contact with its drop-off zone, the forklift fork and other pallets of the
 * same tag, and raises ID-carrying events as those contacts change. Trigger callbacks set the
 * collisionDropoff and collisionFork flags and keep the list of pallets stacked with it; each
 * frame Update derives a colour from these flags and the connected pallets' flags. A placement is
 * reported when the pallet reaches its drop-off with no fork touching it, or when the fork leaves
 * while it still sits there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ForkliftPallete : MonoBehaviour
{

    [System.Serializable]
    public class OnPalletePlacedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteRemovedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteConnectedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteDisconnectedEvent : UnityEvent<int> { }

    [Space(15)]
    public OnPalletePlacedEvent PalletePlaced;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteRemoved;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteConnected;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteDisconnected;
    [HideInInspector]
    public PalleteTypes palleteTag;
    [HideInInspector]
    public PalleteDropoff dropoffTag;

    [HideInInspector]
    public List<ForkliftPallete> connectedPalletes;

    [HideInInspector]
    public Color connectedColor = Color.white;

    public int ID;
    public MeshRenderer markerMesh;
    public BoxCollider boundsCollider;
    [HideInInspector]
    public bool collisionDropoff;
    [HideInInspector]
    public bool collisionFork;
    [HideInInspector]
    public float halfHeight;




    // Use this for initialization
    void Start()
    {
        // Unity throws when assigning a tag missing from the project's tag list, so the palleteTag
        // name must exist as a tag.
        gameObject.tag = palleteTag.ToString();
        // Read before the collider's object is deactivated, since an inactive collider reports
        // empty bounds; this is the stacking threshold used in OnTriggerEnter.
        halfHeight = boundsCollider.bounds.extents.y;
        boundsCollider.gameObject.SetActive(false);
        connectedPalletes = new List<ForkliftPallete>();
    }
    // Update is called once per frame
    void Update()
    {
        // Refreshes connectedColor first because the branches below read it.
        SetPalleteColliders();
        // Own drop-off contact is green; on the fork, green if a connected pallet is on a
        // drop-off, else yellow; otherwise the connected colour, so a lone pallet shows red.
        if (collisionDropoff)
        {
            SetColor(Color.green);
        }
        else
        {
            if (collisionFork)
            {
                if (connectedColor != Color.green)
                {
                    SetColor(Color.yellow);
                }
                else
                {
                    SetColor(Color.green);
                }

            }
            else
            {
                SetColor(connectedColor);
            }
        }
    }



    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Pallet - OnTriggerEnter col : " + col.tag + " dropoffTag : " + dropoffTag.ToString());
        if (col.tag == dropoffTag.ToString())
        {
          
            Debug.Log("Pallet - OnTriggerEnter tags are correct : ");
            collisionDropoff = true;

            // While the fork still holds the pallet, placement is deferred until the fork leaves.
            if (!collisionFork)
            {
                if (PalletePlaced != null)
                {
                    Debug.Log("Pallet - OnTriggerEnter - PalletPlaced");
                    PalletePlaced.Invoke(ID);
                }
            }
            else
            {
                //do nothing
            }


        }
        else if (col.tag == "PalleteFork")
        {
            collisionFork = true;

        }
        else if (col.tag == gameObject.tag)
        {

            Vector3 pos = col.transform.position;

            // Counts as connected only when the centres differ vertically by more than half this
            // pallet's height, so a stacked pallet connects but one level beside it does not.
            if (Mathf.Abs(pos.y - transform.position.y) > halfHeight)
            {
                connectedPalletes.Add(col.GetComponent<ForkliftPallete>());

                Debug.Log("Pallet - OnTriggerEnter - PalletConnected");

                if (PalleteConnected != null)
                {
                    PalleteConnected.Invoke(ID);
                }
            }


        }
    }


    void OnTriggerExit(Collider col)
    {
        // Leaving the drop-off reports removal whether or not the fork holds the pallet.
        if (col.tag == dropoffTag.ToString())
        {
            collisionDropoff = false;

            if (PalleteRemoved != null)
            {
                Debug.Log("Pallet - OnTriggerExit - palletRemoved");
                PalleteRemoved.Invoke(ID);
            }

        }
        else if (col.tag == "PalleteFork")
        {
            collisionFork = false;

       
            // The fork pulling out while the pallet still rests on the drop-off reports the
            // deferred placement.
            if (collisionDropoff)
            {
                if (PalletePlaced != null)
                {
                    PalletePlaced.Invoke(ID);
                }
            }
            else
            {
                // do nothing
            }

        }
        else if (col.tag == gameObject.tag)
        {
            ForkliftPallete pallet = col.GetComponent<ForkliftPallete>();

            // Removes only the first match found from the end and fires one disconnect; an
            // unlisted pallet raises nothing.
            for (int i = connectedPalletes.Count - 1; i >= 0; i--)
            {
                if (pallet == connectedPalletes[i])
                {
                    connectedPalletes.RemoveAt(i);
                    Debug.Log("Pallet - OnTriggerExit - PalletDisconnected");
                    if (PalleteDisconnected != null)
                    {
                        PalleteDisconnected.Invoke(ID);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Green if any connected pallet touches its drop-off, else yellow if any is on the fork, else
    /// red, including for an empty list.
    /// </summary>
    void SetPalleteColliders()
    {
        bool col = false;
        bool fork = false;

        for (int i = 0; i < connectedPalletes.Count; i++)
        {
            if (connectedPalletes[i].collisionDropoff)
            {
                col = true;
            }
            if (connectedPalletes[i].collisionFork)
            {
                fork = true;
            }

        }
        if (col)
        {
            connectedColor = Color.green;
        }
        else if (fork)
        {
            connectedColor = Color.yellow;
        }
        else
        {
            connectedColor = Color.red;
        }
    }

    /// <summary>
    /// Using .material gives this renderer its own material copy, so only this marker changes.
    /// </summary>
    void SetColor(Color c)
    {
        markerMesh.material.SetColor("_Color", c);
        markerMesh.material.SetColor("_Color3", c);
    }
}
