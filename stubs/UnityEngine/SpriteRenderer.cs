// Stand-in for UnityEngine.SpriteRenderer, a service: it keeps its colour. Nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }
}
