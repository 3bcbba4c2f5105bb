using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Core;
using Game.Core;
using Game.Core.Managers;
using Game.Effects;
using Game.Input.Implementation;
using Game.SlowTime;
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.AnalyticsUnity.Implementation;
using SELNOMEX.Purchases.API;
using SELNOMEX.Save.Implementation;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;
using Xunit;

/// <summary>
/// Set-up shared by the foundation and SDK tests: a fresh engine, data folder and config registry,
/// and the serialized fields a scene or asset file would fill.
/// </summary>
internal static class SdkTestHelpers
{
    public static void ResetWorld()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR",
            Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N")));
        EngineLoop.Reset();
        ClearStatic(typeof(HConfigs), "configs");
        ClearStatic(typeof(HAnalytics), "services");
        // Models of earlier tests' containers are still subscribed to the store's events.
        foreach (var field in typeof(HPurchases).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
                     .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            field.SetValue(null, null);
    }

    /// <summary>
    /// Empties a static dictionary of an SDK registry that offers no reset of its own.
    /// </summary>
    private static void ClearStatic(Type type, string field) =>
        ((System.Collections.IDictionary) type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

    /// <summary>
    /// Sets a serialized field, as loading the asset or scene would.
    /// </summary>
    public static void SetField(object target, string field, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info == null) continue;
            info.SetValue(target, value);
            return;
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static T Config<T>(string configId) where T : AbstractConfig
    {
        var config = ScriptableObject.CreateInstance<T>();
        SetField(config, "configId", configId);
        return config;
    }

    /// <summary>
    /// A ConfigInitializer in the scene with its MasterConfig, awake.
    /// </summary>
    public static ConfigInitializer StartConfigInitializer(params AbstractConfig[] configs)
    {
        var master = ScriptableObject.CreateInstance<MasterConfig>();
        SetField(master, "configs", configs.ToList());
        var gameObject = new GameObject("ConfigInitializer");
        gameObject.SetActive(false);
        var initializer = gameObject.AddComponent<ConfigInitializer>();
        SetField(initializer, "masterConfig", master);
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
        SdkTestHelpers.SetField(core, "playerInputController", input);
        SdkTestHelpers.SetField(core, "effectsController", gameObject.AddComponent<EffectsController>());
        SdkTestHelpers.SetField(core, "timeController", gameObject.AddComponent<TimeController>());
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
        var abGroup = SdkTestHelpers.Config<ABGroupConfig>("ab_group");
        var hbi = SdkTestHelpers.Config<HBIAnalyticsConfig>("hbi");
        var unity = SdkTestHelpers.Config<UnityAnalyticsConfig>("unity");

        SdkTestHelpers.StartConfigInitializer(abGroup, hbi, unity);

        Assert.Same(abGroup, HConfigs.GetConfig<ABGroupConfig>());
        Assert.True(HConfigs.HasConfig<HBIAnalyticsConfig>());
        Assert.Equal(new FeatureConfigBase[] { hbi, unity }, HConfigs.GetConfigsByBaseClass<FeatureConfigBase>());
    }

    [Fact]
    public void HConfigs_GetConfig_ThrowsForATypeNotRegistered()
    {
        SdkTestHelpers.StartConfigInitializer(SdkTestHelpers.Config<ABGroupConfig>("ab_group"));

        Assert.False(HConfigs.HasConfig<LocalSaveEncryptionConfig>());
        Assert.Throws<KeyNotFoundException>(() => HConfigs.GetConfig<LocalSaveEncryptionConfig>());
    }
}
