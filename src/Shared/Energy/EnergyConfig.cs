/*
 * An asset, created from the Hub/Config menu, that holds the energy tuning values read by
 * EnergyController: the base limit, the seconds per renew step, the energy granted per step, the
 * cost of one game and the energy currency asset.
 */
using FenteRa.Currencies;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Shared.Energy
{
    [CreateAssetMenu(fileName = "EnergyConfig", menuName = "Hub/Config/EnergyConfig")]
    public class EnergyConfig : AbstractConfig
    {
        [SerializeField]
        private int defaultRenewableEnergyLimit;

        [SerializeField]
        private int timeInSecondsToRenewEnergyPoint;

        [SerializeField]
        private int energyPerRenew;

        [SerializeField]
        private int energyPerGame;

        [SerializeField]
        private Currency energyCurrency;

        public int DefaultRenewableEnergyLimit => defaultRenewableEnergyLimit;
        public int TimeInSecondsToRenewEnergyPoint => timeInSecondsToRenewEnergyPoint;
        public int EnergyPerRenew => energyPerRenew;
        public int EnergyPerGame => energyPerGame;
        /// <summary>
        /// Reads the assigned Currency asset, so that field must be set in the asset before
        /// anything asks for the id.
        /// </summary>
        public string EnergyCurrencyID => energyCurrency.id;
    }
}
