using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Core.Application;
using Core.SceneManagement;
using FenteRa.Api;
using FenteRa.Leveling.Api;
using Game.Boosts;
using Game.Configs;
using Game.Items.Upgrades;
using Game.Worlds;
using Host;
using HUB.Scripts.Buttons;
using HUB.Scripts.Popups;
using Shared.CurrencyTranslation;
using Shared.WindowSystem.Popups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The start: the assets it loads, and the program run as its own process (its statics are the game's), twice over one save folder.</summary>
    public class HostTests : IDisposable
    {
        private readonly string saveFolder = Path.Combine(Path.GetTempPath(), "host-test-" + Path.GetRandomFileName());

        /// <summary>Points the in-process game at the new save folder, with the engine and statics emptied.</summary>
        private void UseTheNewSaveFolder()
        {
            System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveFolder);
            MetaScene.ResetStatics();
        }

        public void Dispose()
        {
            MetaScene.ResetStatics();
            if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
        }

        private static string Start(string saveFolder)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(HostTests).Assembly.Location), "Host.dll");
            var info = new ProcessStartInfo("dotnet", $"\"{host}\" 30") { RedirectStandardOutput = true, RedirectStandardError = true };
            info.Environment["GAME_DATA_DIR"] = saveFolder;
            using var process = Process.Start(info);
            var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, output);
            return output;
        }

        [Fact]
        public void SecondStartReadsTheSessionCountTheFirstSaved()
        {
            var first = Start(saveFolder);
            var second = Start(saveFolder);

            Assert.Contains("[hbi] launch_opened", first);
            Assert.Matches(@"launch_opened consent=\w+ sku=\w+, sessions=1,", first);
            Assert.Matches(@"launch_opened consent=\w+ sku=\w+, sessions=2,", second);
            Assert.DoesNotContain("Exception", second);
        }

        [Fact]
        public void AfterTheBoot_AnUnaffordableUpgradeOpensTheNotEnoughCurrencyPopup_AndChargesNothing()
        {
            UseTheNewSaveFolder();
            Program.Start(Program.FindAssets());
            ScenesLoader.TryLoadHub();
            EngineLoop.Tick(Program.FrameTime);
            var popup = Object.FindObjectsOfType<NotEnoughCurrencyPopup>(true).Single();
            var upgrade = new GameObject("Upgrade", typeof(Button)).AddComponent<UpgradeButton>();
            upgrade.SetUp(MApi.Upgrades.GetConfig<ArmorUpgradeConfig>("armor_1"));

            // 150 of the 200 soft currency, then 350 that the player lacks.
            upgrade.GetComponent<Button>().onClick.Invoke();
            upgrade.GetComponent<Button>().onClick.Invoke();

            Assert.Equal(1, MApi.Upgrades.GetConfig<ArmorUpgradeConfig>("armor_1").CurrentLevel);
            Assert.Equal(50, App.Economy.GetCurrency(CurrencyType.SoftCurrency).amount);
            Assert.True(popup.gameObject.activeSelf);

            popup.GetComponentInChildren<Button>().onClick.Invoke();

            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void AfterTheBoot_TwoLevelRewardPopupsInARow_EachCloseOnTheirTap()
        {
            UseTheNewSaveFolder();
            Program.Start(Program.FindAssets());
            var popups = Object.FindObjectOfType<PopUpsManager>();
            var popup = Object.FindObjectsOfType<LevelRewardPopup>(true).Single();
            Assert.True(MApi.Leveling.TryGetLevelingRewardData(2, out var reward));
            var closed = 0;

            for (int i = 0; i < 2; i++)
            {
                popups.ShowLevelUpRewardPopup(new List<LevelingRewardData> { reward }, "Level up", () => closed++);
                EngineLoop.Tick(Program.FrameTime);
                Assert.True(popup.gameObject.activeSelf);
                popup.GetComponentsInChildren<Button>().Single(b => b.name == "Tap").onClick.Invoke();
                EngineLoop.Tick(Program.FrameTime);
                Assert.False(popup.gameObject.activeSelf);
            }

            Assert.Equal(2, closed);
        }

        [Fact]
        public void ALevelDataLeftInPlayerPrefsThatDoesNotParse_StartsTheGameAtLevelOne()
        {
            UseTheNewSaveFolder();
            PlayerPrefs.SetString("LevelData", "{level: oops");

            Program.Start(Program.FindAssets());

            Assert.Equal(1, MApi.Leveling.GetCurrentLevel());
        }

        [Fact]
        public void ShippedAssets_HoldWhatTheRunAndHubRead()
        {
            // Loading throws on a reference to an asset that isn't shipped.
            var assets = AssetLoader.LoadAll(Program.FindAssets());

            var guns = assets.Values.OfType<MainWeaponUpgradeConfig>().SelectMany(c => c.GetItems().Select(i => i.MainGunData))
                .Concat(assets.Values.OfType<SideWeaponUpgradeConfig>().SelectMany(c => c.GetItems().SelectMany(i => new[] { i.LeftGunData, i.RightGunData })))
                .Concat(assets.Values.OfType<ShootingAgentConfig>().SelectMany(c => c.shootingData.Select(s => s.gunData)));
            Assert.All(guns, gun => Assert.NotNull(gun.projectileConfig));
            Assert.All(Enum.GetValues<BoostType>(), type => Assert.NotNull(((BoostsConfig)assets["BoostsConfig"]).Get(type)));
            // Each level set after the first comes through its portal.
            Assert.All(((WorldsConfig)assets["WorldsConfig"]).GetItems(), world =>
                Assert.All(Enumerable.Range(1, world.Portals.PortalsCount - 1), i => Assert.NotNull(world.Portals.GetPortalData(i).portal)));
            Assert.True(((WorldsConfig)assets["WorldsConfig"]).GetItem(0).Portals.PortalsCount > 1);
            // A locked tier (level -1) is bought at its first level.
            var tier2 = ((TierUpgradeConfig)assets["Tier2"]).GetItem(0);
            Assert.Equal(20, tier2.upgradePrice.amount);
            Assert.Equal(3, tier2.levelToUpgrade);
        }
    }
}
