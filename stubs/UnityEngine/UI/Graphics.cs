// Stands in for UnityEngine.UI Graphic, MaskableGraphic, Image and GraphicRaycaster: keep colour, material, sprite and fill; draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        private static Material defaultGraphicMaterial;

        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        public RectTransform rectTransform => (RectTransform)transform;

        public virtual Color color { get => m_Color; set => m_Color = value; }

        /// <summary>The material set on this graphic, or the shared default UI material.</summary>
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultGraphicMaterial ??= new Material { name = "Default UI Material" };
            set => m_Material = value;
        }

        public virtual void SetNativeSize() { }
    }

    public abstract partial class MaskableGraphic : Graphic { }

    public partial class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public partial class GraphicRaycaster : UIBehaviour { }
}
