// Stands in for DOTween Pro's DOTweenAnimation component: its delay and duration, and a tween of its own
// (it animates nothing here) that DORestart / DOComplete / DOPlayBackwards drive.
using UnityEngine;

namespace DG.Tweening
{
    public partial class DOTweenAnimation : MonoBehaviour
    {
        public float delay;
        public float duration = 1;
        public Tween tween;

        private Tween Tween
        {
            get
            {
                if (tween == null || !tween.IsActive())
                {
                    var t = 0f;
                    tween = DOTween.To(() => t, v => t = v, 1, duration).SetDelay(delay).SetAutoKill(false).Pause();
                }
                return tween;
            }
        }

        public void DORestart() => Tween.Restart();

        public void DOComplete() => Tween.Complete();

        public void DOPlayBackwards() => Tween.PlayBackwards();
    }
}
