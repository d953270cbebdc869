// Stand-in for UnityEngine.MeshRenderer, a service: it keeps its materials (the first is the shared
// material). Nothing is drawn. As in Unity, reading material gives the renderer its own copy of the
// shared one the first time.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        private Material[] shared = new Material[0];
        private Material instance;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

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

        public Material[] materials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value; }
        }
    }
}
