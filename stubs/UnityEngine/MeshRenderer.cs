// Stand-in for UnityEngine.MeshRenderer, a service: it keeps its shared material. Nothing is drawn.
// As in Unity, reading material gives the renderer its own copy of the shared one the first time.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        private Material instance;

        public Material sharedMaterial { get; set; }

        public Material material
        {
            get
            {
                if (instance == null || instance != sharedMaterial)
                {
                    instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    sharedMaterial = instance;
                }
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }
    }
}
