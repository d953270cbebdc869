/*
 * Tracks whether a collider tagged Car or Trailer overlaps this trigger, exposing the result
 * through isTriggerd for other code to poll.
 */
using UnityEngine;

public class ParkHitBox : MonoBehaviour
{
    public bool isTriggerd { get; set; }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
            isTriggerd = true;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
            isTriggerd = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
            isTriggerd = false;
    }

    /// <summary>
    /// Resets on disable so that, once re-enabled, the flag stays false until the next trigger
    /// callback.
    /// </summary>
    void OnDisable()
    {
        isTriggerd = false;
    }
}
