/*
 * Each frame, while enabled, reshapes a square patch of the heightmap under this object, weighted
 * by a baked alpha shape. The terrain used is the one tagged TerrainObjective. Start takes the
 * shape and its size from BakedAlphaArray, picks the terrain and snapshots its heights, and
 * OnDestroy writes that snapshot back. Update maps the world position to heightmap cells and skips
 * any patch that would cross the edge. It applies an optional height gate by raycast, then reads
 * the patch, scales it and writes it back. Subclasses see each cell's change through
 * OnTerrainModified.
 */
using UnityEngine;

public class TerrainModifier : MonoBehaviour, IBehaviourState {
    private Terrain terr;
    private int hmWidth;
    private int hmHeight;

    private int posXInTerrain;
    private int posYInTerrain;

    public string AllowedTag = "TerrainObjective";

    public float terrainSubtractFactor = 0.2f;
    public float minHeight = 4f;
    public bool HasHeightRequirement = false;
    private float[,] originalHeights;

    protected float[,] alphaShape;
    private int size;
    private float heightFromGround;
    protected float subtractFactor;

    [SerializeField]
    protected bool _isEnabled = false;

    public bool IsEnabled() {
        return _isEnabled;
    }
    public void SetEnabledState(bool isEnabled) {
        _isEnabled = isEnabled;
    }
    public void ToggleEnabledState() {
        _isEnabled = !_isEnabled;
    }

    void Start () {
        BakedAlphaArray ba = GetComponent<BakedAlphaArray>();
        alphaShape = ba.GetAlphaShape2D();
        size = ba.GetSize();

        //Find all terrains
        foreach (Terrain t in FindObjectsOfType<Terrain>()) {
            // If several terrains carry the tag, the last one returned wins. With none, terr stays
            // null and Update does nothing.
            if (t.gameObject.CompareTag("TerrainObjective")) {
                terr = t;
            }
        }

        if (terr != null) {
            //Get heightmap size
            hmWidth = terr.terrainData.heightmapWidth;
            hmHeight = terr.terrainData.heightmapHeight;
            originalHeights = terr.terrainData.GetHeights(0, 0, terr.terrainData.heightmapWidth, terr.terrainData.heightmapHeight);
        }

        subtractFactor = terrainSubtractFactor;
    }

    void Update () {



        if (terr != null)
        {
            //Find position on object in terrain space
            Vector3 tempCoord = (transform.position - terr.gameObject.transform.position);
            Vector3 coord;
            coord.x = tempCoord.x / terr.terrainData.size.x;
            coord.y = tempCoord.y / terr.terrainData.size.y;
            coord.z = tempCoord.z / terr.terrainData.size.z;

            // get the position of the terrain heightmap where this game object is

            posXInTerrain = (int)(coord.x * hmWidth);
            // coord is the offset from the terrain origin as a fraction of terrain size, and world
            // z maps to heightmap rows. For example, 0.5 of the width on a 513-wide map gives cell
            // 256.
            posYInTerrain = (int)(coord.z * hmHeight);

            //Out of bounds, just do nothing
            if (posXInTerrain < size / 2 || posYInTerrain < size / 2 || posXInTerrain - size / 2 + size > hmWidth || posYInTerrain - size / 2 + size > hmHeight) {
                // The patch centred on this cell would leave the heightmap. For example, with size
                // 9 and hmWidth 513, posX must lie between 4 and 508.
                return;
            }
            if (!_isEnabled) return;

            //If objecive must reach minimum height, raycast down and check hit
            if (HasHeightRequirement) {
                bool hit = false;

                if (Physics.Raycast(transform.position, Vector3.down, out RaycastHit rh)) {
                    // hit is true only when the nearest collider below carries AllowedTag.
                    hit = rh.collider.tag == AllowedTag;
                    heightFromGround = rh.distance;
                    Debug.DrawRay(transform.position, Vector3.down, Color.red);
                }

                // No digging this frame unless the ray meets the allowed terrain closer than
                // minHeight.
                if (!hit || heightFromGround >= minHeight) return;
            }

            // Starting the read offset cells back centres the patch on the object's cell.
            int offset = size / 2;
            //Read in terrain
            float[,] Heights = terr.terrainData.GetHeights(posXInTerrain - offset, posYInTerrain - offset, size, size);

            // For example, a deltaTime of 0.02 and a subtractFactor of 0.2 give 0.004, so a cell
            // with alpha 0.5 drops by 0.002 this frame.
            float changeAmount = Time.deltaTime * subtractFactor;
            //Apply smoothing
            for (int i = 0; i < size; i++) {
                for (int j = 0; j < size; j++) {
                    float changeFactor = changeAmount * alphaShape[i, j];
                    // A positive amount lowers a cell only while it is above 0, while a negative
                    // amount raises it without any check.
                    if ((changeFactor > 0 && Heights[i, j] > 0) || changeFactor < 0) {
                        Heights[i, j] -= changeFactor;
                        // Called once per changed cell with that cell's signed amount.
                        OnTerrainModified(changeFactor);
                    }
                }
            }

            //Apply terrain change
            terr.terrainData.SetHeights(posXInTerrain - offset, posYInTerrain - offset, Heights);
        }
    }

    protected virtual void OnTerrainModified(float amount) {
        
    }

    private void OnDestroy() {
        if (terr != null) {
            terr.terrainData.SetHeights(0, 0, originalHeights);
        }
    }
}
