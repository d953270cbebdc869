/*
 * Each physics step moves this object straight toward _toFollow by at most _speed ×
 * Time.fixedDeltaTime without overshooting; speed 2 at a 0.02 s step covers up to 0.04 units. With
 * no target it stays put.
 */
using UnityEngine;

public class FollowFork : MonoBehaviour {

    [SerializeField]
    private Transform _toFollow;
    [SerializeField]
    private float _speed;

    void FixedUpdate()
    {
        if (_toFollow == null)
        {
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, _toFollow.position, _speed * Time.fixedDeltaTime);
    } 
}
