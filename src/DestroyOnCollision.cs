/*
 * Destroys its own GameObject on collision with any object whose tag equals TagMask exactly.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour
    {
        public string TagMask;
        
        void OnCollisionEnter(Collision col)
        {
            if (TagMask == col.gameObject.tag)
            {
                Destroy(gameObject);
            }
        }
    }
