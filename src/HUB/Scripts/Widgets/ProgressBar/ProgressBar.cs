/*
 * Shows progress as an image's fill amount, which Unity clamps to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Widgets.ProgressBar
{
    public class ProgressBar : MonoBehaviour
    {
        [SerializeField] private Image progressImage;

        public void SetProgress(float progress)
        {
            progressImage.fillAmount = progress;
        }
    }
}
