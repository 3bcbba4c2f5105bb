/*
 * A view that plays a show sequence and a hide sequence, with an optional canvas group that is
 * fully transparent each time it is enabled. Show activates the object, makes the group opaque,
 * tells the hide sequence to skip and starts the show sequence. It can chain Hide onto the end of
 * the show sequence and plays the highscore sound on every call.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using Shared.WindowSystem.Views;
using UnityEngine;

namespace Game.Score.Implementation
{
    public class AnimSequenceView: View
    {
        [SerializeField] private UIAnimSequence showAnimation;
        [SerializeField] private UIAnimSequence hideAnimation;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private bool hideAfterShow;
        [SerializeField] private bool disableOnComplete;

        private void OnEnable()
        {
            if (canvasGroup != null)
            {
                canvasGroup.alpha = 0;
            }
        }

        [Button(ButtonSizes.Large)]
        public override void Show()
        {
            gameObject.SetActive(true);
            
            if (canvasGroup != null)
            {
                canvasGroup.alpha = 1;
            }
            
            hideAnimation.Skip(true);
            var seq = showAnimation.StartSeq();
            
            if (hideAfterShow)
            {
                // With hideAfterShow set, Hide runs as soon as the show sequence completes.
                seq.onComplete = Hide;
            }
            
            global::Core.Application.App.Sound.PlaySound(global::Core.Sound.SoundType.Highscore);
        }

        public override void Hide()
        {
            // disableOnComplete is copied onto the hide sequence on each call, so an Inspector
            // change takes effect on the next Hide.
            hideAnimation.DisableOnComplete = disableOnComplete; 
            hideAnimation.StartSeq();
        }
    }
}
