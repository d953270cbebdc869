using UnityEngine;
//When registered with manager will do validate

public class NoCollisionModifier : MissionModifier {
    /// <summary>
    /// Set on the first disallowed hit and cleared only in Start, so Validate then stays false.
    /// </summary>
    private bool collision;

    public override bool Validate() {
        return !collision;
    }

    void Start() {
        collision = false;
    }

    /// <summary>
    /// Check collision if modifier is active
    /// </summary>
    /// <param name="col"></param>
    public void OnCollisionEnterEvent(Collision col) {
        // Hits while inactive are ignored, which covers hits before activation and after failure.
        if (_Active)
        {
            //or create collider conditions
            bool unsafeHit = true;
            string hitTag = col.gameObject.tag;
            // These tags are always allowed.
            if (hitTag == "TerrainObjective" || hitTag == "StarIgnoresCollision" || hitTag == "Terrain"
                || hitTag == "SandDump"){
                unsafeHit = false;
                return;
            }
            // Any tag that matches a PalleteTypes name is also allowed.
            string[] pallete = System.Enum.GetNames(typeof(PalleteTypes));
            for (int i = 0; i < pallete.Length; ++i) {
                if (hitTag == pallete[i]) {
                    unsafeHit = false;
                    return;
                }
            }

            //If hit no allowed/safe objects, fail
            if (unsafeHit) {
                Debug.Log("COLLISION WITH " + hitTag);
                // Fails once, then deactivates so later hits do not report again.
                OnModifierFailed();
                collision = true;
                SetModifierInactive();
            }
        }
    }
}
