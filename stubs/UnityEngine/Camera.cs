// Stand-in for UnityEngine.Camera, a renderer service: it keeps its lens settings and finds the
// main camera (the first enabled camera tagged "MainCamera"). Nothing is drawn.
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Host.Objects()
                    .Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                    .SelectMany(go => go.GetComponents<Camera>())
                    .FirstOrDefault(camera => camera.enabled);
            }
        }

        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;
    }
}
