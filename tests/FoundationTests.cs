using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using Game.Core;
using Game.Core.Managers;
using Game.Effects;
using Game.Input.Implementation;
using Game.SlowTime;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.AnalyticsUnity.Implementation;
using SELNOMEX.Save.Implementation;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;
using Xunit;
using static MetaScene;

/// <summary>
/// Set-up shared by the foundation and SDK tests: a fresh process over a new data folder, and the
/// scene's ConfigInitializer.
/// </summary>
internal static class SdkTestHelpers
{
    public static void ResetWorld()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR",
            Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N")));
        ResetStatics();
    }

    /// <summary>
    /// A ConfigInitializer in the scene with its MasterConfig, awake.
    /// </summary>
    public static ConfigInitializer StartConfigInitializer(params AbstractConfig[] configs)
    {
        var master = ScriptableObject.CreateInstance<MasterConfig>();
        Set(master, "configs", configs.ToList());
        var gameObject = new GameObject("ConfigInitializer");
        gameObject.SetActive(false);
        var initializer = gameObject.AddComponent<ConfigInitializer>();
        Set(initializer, "masterConfig", master);
        gameObject.SetActive(true);
        return initializer;
    }
}

public class FoundationTests
{
    public FoundationTests() => SdkTestHelpers.ResetWorld();

    [Fact]
    public void GameStateController_SetsTheStateThenRunsItsCommandAtOnce()
    {
        var gameObject = new GameObject("GameplayCore");
        gameObject.SetActive(false);
        var core = gameObject.AddComponent<GameplayCore>();
        var input = gameObject.AddComponent<PlayerInputController>();
        Set(core, "playerInputController", input);
        Set(core, "effectsController", gameObject.AddComponent<EffectsController>());
        Set(core, "timeController", gameObject.AddComponent<TimeController>());
        gameObject.SetActive(true);
        input.IsEnabled = true;
        var seen = new List<(GameState, bool)>();
        GameplayCore.GameStateController.OnStateChanged += state => seen.Add((state, input.IsEnabled));

        GameplayCore.GameStateController.TryToContinue();

        // The subscriber sees the new state before the command; the command (which turns the
        // player's input off) has run by the time the call returns, with no frame in between.
        Assert.Equal(new[] { (GameState.Continue, true) }, seen);
        Assert.False(input.IsEnabled);
    }

    [Fact]
    public void ConfigInitializer_Awake_RegistersTheMasterConfigByTypeAndByBaseClass()
    {
        var abGroup = Config<ABGroupConfig>("{'configId':'ab_group'}");
        var hbi = Config<HBIAnalyticsConfig>("{'configId':'hbi'}");
        var unity = Config<UnityAnalyticsConfig>("{'configId':'unity'}");

        SdkTestHelpers.StartConfigInitializer(abGroup, hbi, unity);

        Assert.Same(abGroup, HConfigs.GetConfig<ABGroupConfig>());
        Assert.True(HConfigs.HasConfig<HBIAnalyticsConfig>());
        Assert.Equal(new FeatureConfigBase[] { hbi, unity }, HConfigs.GetConfigsByBaseClass<FeatureConfigBase>());
    }

    [Fact]
    public void HConfigs_GetConfig_ThrowsForATypeNotRegistered()
    {
        SdkTestHelpers.StartConfigInitializer(Config<ABGroupConfig>("{'configId':'ab_group'}"));

        Assert.False(HConfigs.HasConfig<LocalSaveEncryptionConfig>());
        Assert.Throws<KeyNotFoundException>(() => HConfigs.GetConfig<LocalSaveEncryptionConfig>());
    }
}
