/*
 * Zenject installer for the meta layer: it reads config assets through HConfigs, declares the
 * signals, binds the data classes, services and models as single instances, and then hands the
 * container to MApi. Configs and signals are declared before the models are bound, and MApi.Init
 * receives the container last, after every binding is registered.
 */
using System.Collections.Generic;
using System.Linq;
using FenteRa.Api;
using FenteRa.Configs.Implementation;
using FenteRa.Currencies;
using FenteRa.Currencies.Implementation;
using FenteRa.Currencies.Signals;
using FenteRa.Data.Api;
using FenteRa.Data.Implementation;
using FenteRa.Leveling.Implementation;
using FenteRa.Leveling.Implementation.Signals;
using FenteRa.Gameplay;
using FenteRa.Gameplay.Implementation;
using FenteRa.Shop.API;
using FenteRa.Shop.Data;
using FenteRa.Shop.Implementation;
using FenteRa.Shop.Signals;
using FenteRa.Upgrades.Api;
using FenteRa.Upgrades.Implementation;
using FenteRa.Upgrades.Signals;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;
using Zenject;

namespace FenteRa.Installers
{
    public class MetaInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Debug.Log("Installing meta bindings...");

            DeclareConfigs();
            DeclareSignals();
            Bind();
            Initialize();

            Debug.Log("Meta Installed");
        }
        
        private void Bind()
        {
            // One FileService instance is shared by everything that resolves IDataService.
            Container.Bind<IDataService>().To<FileService>().AsSingle();
            
            // NonLazy makes Zenject create these instances when the container is built, even if
            // nothing requests them.
            Container.Bind<UpgradeData>().AsSingle().NonLazy();
            Container.Bind<CurrencyData>().AsSingle().NonLazy();
            Container.Bind<PurchasesData>().AsSingle().NonLazy();
            
            // BindInterfacesAndSelfTo lets each model be injected by its concrete type or by any
            // interface it implements, e.g. GameplayModel as IGameplayModel; AsSingle keeps one
            // shared instance behind all of them.
            Container.BindInterfacesAndSelfTo<SELNOMEXConfigServiceModel>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<CurrencyModel>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<UpgradesModel>().AsSingle().NonLazy();
            // LevelingModel's constructor takes the IDataService bound above.
            Container.BindInterfacesAndSelfTo<LevelingModel>().AsSingle().NonLazy();
            // GameplayModel's constructor takes the ContinueData bound in DeclareConfigs and the
            // ICurrencyModel provided by CurrencyModel.
            Container.BindInterfacesAndSelfTo<GameplayModel>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<SELNOMEXPurchaseModel>().AsSingle().NonLazy();
        }

        private void DeclareConfigs()
        {
            var currencyConfig = HConfigs.GetConfig<CurrencyConfig>();
            // Every config deriving from UpgradeConfig is collected into one list, which is
            // injected as List<IUpgradeConfig>.
            var upgradeConfigs = HConfigs.GetConfigsByBaseClass<UpgradeConfig>().Cast<IUpgradeConfig>().ToList();
            var continueConfig = HConfigs.GetConfig<ContinueConfig>();
            
            List<InAppProduct> productsList = new List<InAppProduct>();
            // Products from every ProductsConfig asset are merged into one flat list, in the order
            // the configs are returned.
            HConfigs.GetConfigsByBaseClass<ProductsConfig>().Cast<IProductConfig>().ToList().ForEach(x=>
            {
                productsList.AddRange(x.GetAllProducts());
            });

            //Configs
            Container.Bind<List<IUpgradeConfig>>().FromInstance(upgradeConfigs).AsSingle();
            // Consumers receive only the ContinueData, not the whole ContinueConfig asset.
            Container.Bind<ContinueData>().FromInstance(continueConfig.ContinueData).AsSingle();
            Container.Bind<CurrencyConfig>().FromInstance(currencyConfig).AsSingle();
            Container.Bind<List<InAppProduct>>().FromInstance(productsList).AsSingle();
        }

        private void DeclareSignals()
        {
            // SignalBusInstaller runs only when the container has no SignalBus binding yet, so the
            // bus is not installed twice.
            if (!Container.HasBinding<SignalBus>())
            {
                SignalBusInstaller.Install(Container);
            }

            Container.DeclareSignal<ItemUpgradedSignal>();
            Container.DeclareSignal<OnLevelUpSignal>();
            // OptionalSubscriber allows these two signals to fire with no subscriber.
            Container.DeclareSignal<OnExperienceChangedSignal>().OptionalSubscriber();
            Container.DeclareSignal<OnLevelingRewardClaimedSignal>().OptionalSubscriber();
            Container.DeclareSignal<ItemUnaffordableSignal>();

            Container.DeclareSignal<OnCurrencyChangedSignal>();
            Container.DeclareSignal<OnPurchaseFailureSignal>();
            Container.DeclareSignal<OnPurchaseInitSignal>();
            Container.DeclareSignal<OnPurchaseSuccessSignal>();
            Container.DeclareSignal<OnRefundSuccessSignal>();
            Container.DeclareSignal<OnRestoreFailureSignal>();

            Container.DeclareSignal<OnItemUnlockedSignal>();
        }

        private void Initialize()
        {
            // Runs last, so MApi gets the container with every binding above already registered.
            MApi.Init(Container);
        }
    }
}
