/*
 * On destruction, asks the global effects handler to play the effect named VFXName at this
 * position. It uses the Player-tagged object's rotation when WithRotation is set and a player
 * exists.
 */
using UnityEngine;

public class VFXOnDestroy : MonoBehaviour
{
	public bool WithRotation;

	public string VFXName = "Explosion";

    void OnDestroy()
    {
		if (GlobalEffectsHandler.Instance != null) {
			if (WithRotation) {
				GameObject player = GameObject.FindGameObjectWithTag ("Player");

				if (player != null) {
					Transform playerTransform = player.transform;

					// GetId returns 0 for a name that was never registered.
					GlobalEffectsHandler.Instance.Play (GlobalEffectsHandler.Instance.GetId (VFXName), transform.position, playerTransform.rotation);
				} else {
					GlobalEffectsHandler.Instance.Play (GlobalEffectsHandler.Instance.GetId (VFXName), transform.position);
				}
			} else {
				GlobalEffectsHandler.Instance.Play (GlobalEffectsHandler.Instance.GetId (VFXName), transform.position);
			}
		}
    }
}
