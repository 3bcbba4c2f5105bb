// Stands in for UnityEngine.Renderer, SpriteRenderer, Canvas and CanvasGroup: data holders, nothing is drawn.
namespace UnityEngine
{
    public partial class Renderer : Component { }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    [RequireComponent(typeof(RectTransform))]
    public partial class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}
