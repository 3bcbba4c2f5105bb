/*
 * Upgrade asset for one boost type, holding its icon and its activate and deactivate sounds. Its
 * upgrade id is the boost type's name, cached on first read. An inspector button fills each
 * level's price, duration and value, starting from a base that is multiplied by a factor per
 * level.
 */
using Core.Sound;
using FenteRa.Upgrades.Api;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Boosts
{
    [CreateAssetMenu(fileName = "BoostUpgradeConfig", menuName = "Gameplay/Config/Upgrades/Boost Upgrade Config")]
    public class BoostUpgradeConfig : UpgradeConfig<BoostItem>
    {
        [SerializeField, PropertyOrder(-1)] private BoostType customUpgradeID;
        [SerializeField] private Sprite icon;

        [SerializeField] private float startPrice;
        [SerializeField] private float priceMultiplier;

        [SerializeField] private float startDuration;
        [SerializeField] private float durationMultiplier;

        [SerializeField] private float startValue;
        [SerializeField] private float valueMultiplier;
        [SerializeField] private SoundType boostActivateSound;
        [SerializeField] private SoundType boostDeactivateSound;

        public Sprite Icon => icon;

        public SoundType BoostActivateSound => boostActivateSound;

        public SoundType BoostDeactivateSound => boostDeactivateSound;

        private string cachedCustomUpgradeID;
        public override string UpgradeID
        {
            get
            {
                // The cache is not serialized and is filled once, so changing customUpgradeID
                // after the first read does not change the returned id.
                if (!string.IsNullOrEmpty(cachedCustomUpgradeID))
                {
                    return cachedCustomUpgradeID;
                }

                return cachedCustomUpgradeID = customUpgradeID.ToString();
            }
        }

        [Button("Generate", ButtonStyle.Box)]
        private void Generate()
        {
            var price = startPrice;
            var value = startValue;
            var duration = startDuration;

            var priceDelta = priceMultiplier;
            var valueDelta = valueMultiplier;
            var durationDelta = durationMultiplier;

            foreach (var item in GetItems())
            {
                // Prices are cut down to a multiple of 10 below 10000, of 100 from 10000, and of
                // 100000 from 1000000. For example, 987 becomes 980, 12345 becomes 12300 and
                // 2345678 becomes 2300000.
                if (price >= 10000f && price < 1000000f)
                {
                    item.upgradePrice.amount = (int)price - (int)price % 100;
                }
                else if (price >= 1000000f)
                {
                    item.upgradePrice.amount = (int)price - (int)price % 100000;
                }
                else
                {
                    item.upgradePrice.amount = (int)price - (int)price % 10;
                }

                // Subtracting the remainder of 0.01 cuts a value to two decimals, so 1.2345
                // becomes about 1.23; float rounding can leave a tiny error.
                item.SetDuration(duration - duration % 0.01f);
                item.SetValue(value - value % 0.01f);
                price *= priceDelta;
                duration *= durationDelta;
                value *= valueDelta;
            }
        }
    }
}
