// Stand-in for UnityEngine.RectTransform: a UI object's transform, which takes the place of the
// plain Transform when added. It keeps its size; no layout is computed.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
