/*
 * Scrolls a UI graphic's texture against the movement of a followed transform relative to this
 * one, scaled by intensity. It uses a per-instance material copy, which is destroyed together with
 * the component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Common
{
    [RequireComponent(typeof(MaskableGraphic))]
    public class UIParalax : MonoBehaviour
    {
        [SerializeField] private Transform followT;
        [SerializeField] private float intensity;

        private MaskableGraphic graphic;
        private Material material;
        private Vector2 startOffset;

        private void Awake()
        {
            graphic = GetComponent<MaskableGraphic>();
            // Copying the material keeps offset changes off other graphics that share the
            // original.
            material = new Material(graphic.material);
            graphic.material = material;
            startOffset = followT.position - transform.position;
        }

        private void Update()
        {
            Vector2 offset = followT.position - transform.position;
            // The offset is zero at start. If the target later moves +10 on x relative to this
            // object, the texture offset becomes -10 times intensity.
            var delta = startOffset - offset;
            material.mainTextureOffset = delta * intensity;
        }

        private void OnDestroy()
        {
            Destroy(material);
        }
    }
}
