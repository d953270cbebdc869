// Stand-in for UnityEngine.Renderer, a service: it keeps the world-space bounds set on it. Nothing
// is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Bounds bounds { get; set; }
    }
}
