// Stands in for TextMesh Pro text components and sprite assets: hold their text and settings; nothing is rendered.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public partial class TMP_SpriteAsset : ScriptableObject { }

    public abstract partial class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";

        public virtual string text { get => m_text; set => m_text = value; }
        public TMP_SpriteAsset spriteAsset;
    }

    public partial class TextMeshProUGUI : TMP_Text { }

    public partial class TextMeshPro : TMP_Text { }
}
