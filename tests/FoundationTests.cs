using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using DG.Tweening;
using Game.Core;
using Game.Core.Managers;
using Game.Effects;
using Game.Input.Implementation;
using Game.SlowTime;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.AnalyticsUnity.Implementation;
using SELNOMEX.Save.Implementation;
using SELNOMEX.Utils.Configs.API;
using Shared.WindowSystem;
using Shared.WindowSystem.Views;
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

    // The window system's animated view and the UI anim sequence, built as a scene holds them.

    /// <summary>
    /// An inactive GameObject with a UIAnimSequence started by its caller, whose first step waits a second.
    /// </summary>
    private static UIAnimSequence WaitSequence(params UIAnimSequenceStep[] more)
    {
        var go = new GameObject("Banner");
        go.SetActive(false);
        var sequence = go.AddComponent<UIAnimSequence>();
        sequence.ActivationStyle = UIAnimSequence.ActivationStyles.None;
        sequence.Steps.Add(new UIAnimSequenceStep { SequenceType = SequenceTypes.Wait, Duration = 1f });
        sequence.Steps.AddRange(more);
        return sequence;
    }

    [Fact]
    public void DoTweenAnimatedView_WithAnEmptyInspectorList_PlaysItsChildAnimations_AndHidesAfterThem()
    {
        // A popup as the scene holds it: inactive, its view's animation list left empty in the inspector
        // (AddComponent leaves it empty, as Unity serializes it), a fade on a child.
        var go = new GameObject("Popup");
        go.SetActive(false);
        var view = go.AddComponent<DoTweenAnimatedView>();
        var fade = new GameObject("Fade");
        fade.transform.SetParent(go.transform);
        fade.AddComponent<DOTweenAnimation>().duration = 0.3f;
        var popup = go.AddComponent<UIElement>();
        var events = new List<string>();
        view.OnShown += () => events.Add("shown");
        view.OnHidden += () => events.Add("hidden");

        popup.Activate();
        GameplayScene.Tick(30);
        Assert.Contains("shown", events);
        events.Clear();
        popup.Deactivate();
        Assert.True(go.activeSelf);
        GameplayScene.Tick(30);

        Assert.False(go.activeSelf);
        Assert.Equal(new[] { "hidden" }, events);

        // Opened again while its hide still plays, it stays open.
        popup.Activate();
        GameplayScene.Tick(30);
        popup.Deactivate();
        GameplayScene.Tick(6);
        popup.Activate();
        GameplayScene.Tick(30);
        Assert.True(go.activeSelf);
    }

    [Fact]
    public void UIAnimSequence_ResetWhilePlaying_KillsTheTween_SoTheRebuiltOneCompletesAlone()
    {
        var sequence = WaitSequence();
        var completed = 0;
        sequence.Events.OnSequenceComplete.AddListener(() => completed++);

        sequence.StartSeq();
        GameplayScene.Tick(30);
        sequence.Reset();
        sequence.StartSeq();
        GameplayScene.Tick(72);

        Assert.Equal(1, completed);
    }

    [Fact]
    public void UIAnimSequence_DisableOnComplete_RetriggeredWhilePlaying_PlaysAgainOnTheActiveObject()
    {
        var sequence = WaitSequence();
        sequence.DisableOnComplete = true;
        sequence.StartSeq();
        GameplayScene.Tick(30);

        sequence.StartSeq();

        Assert.True(sequence.gameObject.activeSelf);
        Assert.True(sequence.IsPlaying());
        GameplayScene.Tick(72);
        Assert.False(sequence.gameObject.activeSelf);
    }

    [Fact]
    public void UIAnimSequence_AnAnimationStep_PlaysAtItsGroupsStart_AndLeavesTheAppendPoint()
    {
        // A one-second wait and, in the same group, a half-second animation clip on a target: the whole
        // sequence lasts the wait's second.
        var target = new GameObject("Badge");
        target.AddComponent<Animation>().clip = new AnimationClip { length = 2f };
        var sequence = WaitSequence(new UIAnimSequenceStep { SequenceType = SequenceTypes.Animation, TargetObject = target, Duration = 0.5f });
        var completed = 0;
        sequence.Events.OnSequenceComplete.AddListener(() => completed++);

        sequence.StartSeq();
        GameplayScene.Tick(72);

        Assert.Equal(1, completed);
    }
}
