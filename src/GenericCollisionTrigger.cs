/*
 * Forwards trigger and collision enters to UnityEvents when the other object's tag equals TagMask.
 * Each event passes this trigger's own GameObject, not the object that hit it.
 */
using UnityEngine;
using UnityEngine.Events;

public class GenericCollisionTrigger : MonoBehaviour
{
    [System.Serializable]
    public class GenericCollisionEvent : UnityEvent<GameObject> { }

    public GenericCollisionEvent CollisionHandler
    {
        get
        {
            // Created lazily so code can add listeners through the property even when no event was
            // serialized.
            if (collisionHandler == null)
                collisionHandler = new GenericCollisionEvent();
            return collisionHandler;
        }
    }

    public GenericCollisionEvent TriggerHandler
    {
        get
        {
            if (triggerHandler == null)
                triggerHandler = new GenericCollisionEvent();
            return triggerHandler;
        }
    }

    public GenericCollisionEvent collisionHandler;

    public GenericCollisionEvent triggerHandler;

    public bool OneShot = false;

    public string TagMask;

    void OnTriggerEnter(Collider col)
    {
        // The tag must match exactly. An empty TagMask matches only objects whose tag is an empty
        // string.
        if (triggerHandler != null && col.gameObject.tag == TagMask)
        {
            triggerHandler.Invoke(gameObject);
            // With OneShot, listeners added in code are cleared after the first matching hit.
            if (OneShot)
                triggerHandler.RemoveAllListeners();
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (collisionHandler != null && col.gameObject.tag == TagMask)
        {
            collisionHandler.Invoke(gameObject);
            if (OneShot)
                collisionHandler.RemoveAllListeners();
        }
    }
}
