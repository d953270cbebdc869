// Stand-in for UnityEngine.MeshRenderer, a service: it keeps its shared material. Nothing is drawn.
namespace UnityEngine
{
    public class MeshRenderer : Component
    {
        public Material sharedMaterial { get; set; }
    }
}
