/*
 * Game-wide config asset, exposed read-only: the player's position, the damage and speed scale
 * curves, the loading screen easing and duration, and a free energy game count for onboarding.
 */
using DG.Tweening;
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "GameConfig", menuName = "Game/Configs/Game Config")]
    public class GameConfig : AbstractConfig
    {
        [SerializeField] 
        private Vector3 playerPosition;
        
        [BoxGroup("Damage Settings")]
        [SerializeField]
        private AnimationCurve damageScale;
        [BoxGroup("Speed Settings")]
        [SerializeField]
        private AnimationCurve speedScale;

        /// <summary>
        /// progressEase is a DOTween easing type, kept next to loadingTime in the Loading Screen
        /// group.
        /// </summary>
        [BoxGroup("Loading Screen")]
        [SerializeField]
        private Ease progressEase;
        [BoxGroup("Loading Screen")]
        [SerializeField]
        private float loadingTime;

        [BoxGroup("Onboarding")]
        [SerializeField]
        private int freeEnergyGameCount;

        public Vector3 PlayerPosition => playerPosition;
        public AnimationCurve SpeedScale => speedScale;
        public AnimationCurve DamageScale => damageScale;
        public Ease ProgressEase => progressEase;
        public float LoadingTime => loadingTime;
        public int FreeEnergyGameCount => freeEnergyGameCount;
    }
}
