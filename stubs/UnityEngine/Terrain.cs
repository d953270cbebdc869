// Stand-in for UnityEngine.Terrain: the component that shows a TerrainData's height map. Nothing is
// drawn.
namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }
}
