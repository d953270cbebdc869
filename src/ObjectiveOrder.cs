/*
 * On Awake, removes from play every scene objective that is neither referenced by an Objectives
 * entry nor marked GlobalObjective, by deactivating its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ObjectiveOrder keeps the listed objectives and sets every other non-global objective in the scene inactive.
/// </summary>
public class ObjectiveOrder : MonoBehaviour
{
    [SerializeField]
    public List<ObjectiveOrders> Objectives = new List<ObjectiveOrders>();

    public void Reordered()
    {
    }


    private void Awake()
    {
        List<MissionObjective> objectives = new List<MissionObjective>();

        for (int i = 0; i < Objectives.Count; i++)
        {
            objectives.Add(Objectives[i].Objective);
        }

        // FindObjectsOfType only returns active objects, so objectives that are already disabled
        // are left as they are.
        foreach (var objective in FindObjectsOfType<MissionObjective>())
        {
            if (!objective.GlobalObjective)
                if (!objectives.Contains(objective))
                    objective.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// One serialized list entry, pairing an objective with an order number.
    /// </summary>
    [System.Serializable]
    public struct ObjectiveOrders
    {
        public MissionObjective Objective;
        public int Order;
    }
}
