using FenteRa.Currencies.Api;
using FenteRa.Gameplay.Api;
using FenteRa.Leveling.Api;
using FenteRa.Shop.API;
using FenteRa.Upgrades.Api;
using Zenject;

namespace FenteRa.Api
{
    /// <summary>
    /// Static entry to the meta models made by the container MetaInstaller filled; every facet is
    /// null until Init.
    /// </summary>
    public static class MApi
    {
        private static DiContainer container;
        private static MEconomy economy;
        private static MUtils utils;

        public static IUpgradesModel Upgrades => container?.Resolve<IUpgradesModel>();
        public static ILevelingModel Leveling => container?.Resolve<ILevelingModel>();
        public static IGameplayModel Gameplay => container?.Resolve<IGameplayModel>();
        public static MEconomy Economy => economy ??= container == null ? null : new MEconomy(container);
        public static MUtils Utils => utils ??= container == null ? null : new MUtils(container);

        /// <summary>
        /// The models are resolved when first used, so the NonLazy ones the container makes after
        /// its installers ran are the ones handed out.
        /// </summary>
        public static void Init(DiContainer container)
        {
            MApi.container = container;
            economy = null;
            utils = null;
        }

        public static void Save()
        {
            container.Resolve<ICurrencyModel>().Save();
            Upgrades.Save();
            Leveling.Save();
            container.Resolve<IPurchaseModel>().Save();
        }
    }
}
