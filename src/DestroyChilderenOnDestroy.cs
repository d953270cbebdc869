/*
 * Destroys each listed GameObject, last to first, when this component is destroyed.
 */
using UnityEngine;

public class DestroyChilderenOnDestroy : MonoBehaviour
{

    public GameObject[] children;


    void OnDestroy()
    {
        for (int i = children.Length-1; i >= 0; i--)
        {
            Destroy(children[i]);
        }
    }
}
