/*
 * Parents whatever this object collides with under a chosen transform, holding one object at a
 * time. Picking up a new object first releases the old one. Ending any collision releases the held
 * object, whichever collider left.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    [SerializeField]
    private Transform _parentWhenPickup;
    [SerializeField]
    private GameObject _objectHolding;

    public void PickupObject(GameObject go)
    {
        if(_objectHolding != null)
        {
            ReleaseObject();
        }
        _objectHolding = go;
        _objectHolding.transform.SetParent(_parentWhenPickup);
    }

    public void ReleaseObject()
    {
        if (_objectHolding != null)
        {
            _objectHolding.transform.SetParent(null);
            _objectHolding = null;
        }
    }

    public void OnCollisionEnter(Collision other)
    {
        PickupObject(other.gameObject);
    }

    public void OnCollisionExit(Collision other)
    {
        ReleaseObject();
    }
}
