// Stands in for UnityEngine.Renderer, SpriteRenderer, Canvas and CanvasGroup: data holders, nothing is drawn.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder;

        public Material material
        {
            get => sharedMaterial;
            set => sharedMaterial = value;
        }
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public partial class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
