/*
 * Snapshots the heightmap of the Terrain on this object in Awake and writes it back on disable and
 * on destroy, so edits made during play are undone. Calling SaveTerrain again moves the restore
 * point.
 */
using UnityEngine;

public class TerrainReset : MonoBehaviour {
    public Terrain myTerrain;
    public Object RawData;

    public float[,] curHeightMap;
    // Use this for initialization
    void Awake()
    {
        myTerrain = GetComponent<Terrain>();
        SaveTerrain();
    }

    private void OnDisable()
    {
        LoadTerrain();
    }
    private void OnDestroy()
    {
        LoadTerrain();
    }


    public void SaveTerrain()
    {
        curHeightMap = myTerrain.terrainData.GetHeights(0, 0, myTerrain.terrainData.heightmapWidth, myTerrain.terrainData.heightmapHeight);
    }

    public void LoadTerrain()
    {
        myTerrain.terrainData.SetHeights(0, 0, curHeightMap);
    }
}
