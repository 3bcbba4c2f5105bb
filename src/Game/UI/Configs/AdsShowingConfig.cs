/*
 * Config asset exposing read-only integer settings for bonus ads: the maximum shown in a row, the
 * count of disabled ones before an ad is forced, and a block count.
 */
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Game.UI.Configs
{
    [CreateAssetMenu(fileName = "AdsShowingConfig", menuName = "Gameplay/Configs/AdsShowingConfig")]
    public class AdsShowingConfig : AbstractConfig
    {
        [SerializeField] private int maxBonusAdsInRow;
        [SerializeField] private int disabledBonusAdsInRowToForceAd;
        [SerializeField] private int bonusAdsBlockCount;

        public int MaxBonusAdsInRow => maxBonusAdsInRow;
        public int DisabledBonusAdsInRowToForceAd => disabledBonusAdsInRowToForceAd;
        public int BonusAdsBlockCount => bonusAdsBlockCount;
    }
}
