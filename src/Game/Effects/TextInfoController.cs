using DG.Tweening;
using Game.SpawnManagement;
using TMPro;
using UnityEngine;

namespace Game.Effects
{
    /// <summary>
    /// A screen label that shows one info text at a time, coloured by its type, for showTime
    /// seconds of real time.
    /// </summary>
    public class TextInfoController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI label;
        [SerializeField] private float showTime = 2f;
        /// <summary>
        /// One colour per TextInfoType, in the enum's order.
        /// </summary>
        [SerializeField] private Color[] typeColors;

        private Tween hideCall;

        public void ShowInfo(string id, TextInfoType type = TextInfoType.Neutral)
        {
            label.text = id;
            label.color = typeColors[(int)type];
            label.gameObject.SetActive(true);

            hideCall?.Kill();
            hideCall = DOVirtual.DelayedCall(showTime, () => label.gameObject.SetActive(false));
        }
    }
}
