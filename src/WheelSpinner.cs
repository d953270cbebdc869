/*
 * Spins a vehicle's wheel transforms about their local X axis by the follower's current speed, in
 * degrees per frame, not scaled by time. Half a second after Start, DOTween calls CollectWheels,
 * which replaces the wheel list with the children whose names contain "wheel". Until then the list
 * set in the inspector is used. The search depth is limited by MaxLookUpDepth.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WheelSpinner : MonoBehaviour
{
    CurvyLineFollow clf;

    public List<Transform> wheels;

    void Start()
    {
        clf = GetComponent<CurvyLineFollow>();
        DOVirtual.DelayedCall(0.5f, CollectWheels);
    }

    void Update()
    {
        if (clf != null)
        {
            foreach (var item in wheels)
            {
                item.localRotation *= Quaternion.Euler(clf.Speed, 0, 0);
            }
        }
    }

    void CollectWheels()
    {
        counter = 0;
        wheels = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            FindWheels(transform.GetChild(i));
        }
    }

    public int MaxLookUpDepth = 2;

    void FindWheels(Transform child)
    {
        if(child.name.ToLower().Contains("wheel"))
        {
            wheels.Add(child);
        }

        // counter is 0 for direct children. With MaxLookUpDepth 2, names are checked down to four
        // levels below this transform, and the descent stops at the fourth.
        if (counter > MaxLookUpDepth)
        {
            return;
        }

        counter++;
        for (int i = 0; i < child.childCount; i++)
        {
            FindWheels(child.GetChild(i));
        }
        counter--;
    }

    int counter = 0;
}
