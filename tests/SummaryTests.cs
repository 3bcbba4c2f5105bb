/*
 * Plays a real gameplay run to the player's death and checks what follows: the Continue dialog
 * paid, declined or timed out, the summary's crediting of currency and experience, level-up
 * rewards, and the return to the hub. The constructor builds the gameplay canvas by hand (HUD,
 * Continue and Summary panels, and the flying coins text), hands its PanelManager to GameplayCore,
 * adds a SceneContext, and then plays the scene past its intro. Die spawns an obstacle on the
 * player and waits until the dialog is open, so most tests start from the Continue state. Time
 * advances only through the scene's Tick and TickUntil, and the frame counts here are seconds
 * divided by Frame.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Application;
using FenteRa.Api;
using FenteRa.Leveling.Api;
using FenteRa.Leveling.Implementation.Configs;
using Game.Configs;
using Game.Core;
using Game.Core.Managers;
using Game.Leveling.Rewards;
using Game.Movement;
using Game.Obstacles;
using Game.UI.Configs;
using Game.UI.GameplayUI;
using Game.UI.Panels;
using HUB.Scripts.Popups;
using HUB.Scripts.UIEffects;
using HUB.Scripts.Widgets;
using HUB.Scripts.Widgets.Value;
using Shared.Ads;
using Shared.CurrencyTranslation;
using Shared.UI;
using Shared.WindowSystem;
using Shared.WindowSystem.Popups;
using Shared.WindowSystem.Views;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Zenject;
using static GameplayScene;

/// <summary>
/// After death: the Continue dialog, the summary and the way back to the hub, through the gameplay
/// scene's UI canvas (its PanelManager with the HUD, Continue and Summary panels) over a real run.
/// </summary>
public class SummaryTests : IDisposable
{
    /// <summary>
    /// Owns the run and is disposed with the test.
    /// </summary>
    private readonly GameplayScene scene = new GameplayScene();
    /// <summary>
    /// Kept so tests can invoke the buttons directly instead of searching the hierarchy.
    /// </summary>
    private Button continueButton, skipButton, exitButton;
    private ContinueDialogPanel continuePanel;
    private SummaryPanel summaryPanel;
    private PanelBase hud;

    public SummaryTests()
    {
        // Built before the run starts, so the panel manager and SceneContext are already in place
        // when the intro plays.
        BuildGameplayUi();
        scene.PlayPastIntro();
    }

    public void Dispose() => scene.Dispose();

    /// <summary>
    /// Attaches the new object under parent; callers add whatever component they need to the
    /// returned object.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform);
        return go;
    }

    private static TextMeshProUGUI Label(GameObject parent, string name = "Label") =>
        Child(name, parent, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// Every panel gets a GameObjectView and an Id. The Id is the name PanelManager.Open takes, as
    /// with "GameHUD" and "SummaryScreen" later on.
    /// </summary>
    private static T Panel<T>(GameObject canvas, string id) where T : PanelBase
    {
        var panel = Child(id, canvas, typeof(RectTransform), typeof(GameObjectView)).AddComponent<T>();
        panel.Id = id;
        return panel;
    }

    /// <summary>
    /// The gameplay scene's UI canvas with its SceneContext, as GameplayCore's panel manager.
    /// </summary>
    private void BuildGameplayUi()
    {
        var canvas = new GameObject("GameplayCanvas", typeof(RectTransform));
        // The canvas stays inactive while fields are wired, so the panels' components only wake
        // once every reference is set; activating it is the last step.
        canvas.SetActive(false);

        hud = Panel<GameplayHUD>(canvas, "GameHUD");
        // The HUD is the panel open from the start; the paid continue test expects it active again
        // after resuming.
        hud.startsOpen = true;
        var bar = Child("Health", hud.gameObject, typeof(RectTransform)).AddComponent<Game.UI.Common.ProgressBar>();
        Set(bar, "ValuedImage", bar.gameObject.AddComponent<Image>());
        Set(bar, "colorGradient", new Gradient());
        Set(hud, "healthBar", bar);

        continuePanel = Panel<ContinueDialogPanel>(canvas, "Continue");
        var dialog = continuePanel.gameObject;
        // Set returns the object it wrote to, so the inner call yields the ValueWidget that
        // becomes the timer label.
        Set(continuePanel, "timerLabel", Set(Child("Timer", dialog).AddComponent<ValueWidget>(), "text", Label(dialog)));
        Set(continuePanel, "costLabel", Child("Cost", dialog, typeof(RectTransform), typeof(TextMeshProUGUI)).AddComponent<TextWithSprite>());
        continueButton = Child("ContinueForGems", dialog, typeof(RectTransform)).AddComponent<Button>();
        Set(continuePanel, "continueButton", continueButton);
        Set(continuePanel, "continueAdButton", Child("ContinueForAd", dialog, typeof(RectTransform), typeof(Button)).AddComponent<RewardedButton>());
        skipButton = Child("Skip", dialog, typeof(RectTransform)).AddComponent<Button>();
        Set(continuePanel, "skipButton", skipButton);
        // A 5-second countdown, offered from the very first run because 0 gameplays are needed;
        // the timeout test checks the run is still in Continue at 4.5 s and finished after 5.5 s.
        Set(continuePanel, "config", Config<ContinueDialogConfig>("{'continueTime':5,'gameplaysCountToEnableContinue':0}"));

        summaryPanel = Panel<SummaryPanel>(canvas, "SummaryScreen");
        var bonusAd = Child("BonusAd", summaryPanel.gameObject, typeof(RectTransform));
        bonusAd.SetActive(false);
        // The progress step comes first and the bonus ad step second. The bonus ad step starts
        // inactive, and with no ad ready the summary skips it.
        Set(summaryPanel, "subPanels", new List<SummarySubpanel> { ProgressStep(summaryPanel), bonusAd.AddComponent<BonusAdSubPanel>() });
        CoinsFlyingText(canvas);

        // Handed to GameplayCore so the game opens its Continue and Summary panels on this canvas.
        var manager = canvas.AddComponent<PanelManager>();
        Set(GameplayCore.Instance, "gameUIPanelManager", manager);
        new GameObject("SceneContext").AddComponent<SceneContext>();
        canvas.SetActive(true);
    }

    /// <summary>
    /// The level progress and coins step; its exit button is wired to collecting the run's currency.
    /// </summary>
    private ProgressSubpanel ProgressStep(SummaryPanel summary)
    {
        // Inactive until the summary shows this step.
        var go = Child("Progress", summary.gameObject, typeof(RectTransform));
        go.SetActive(false);
        var step = go.AddComponent<ProgressSubpanel>();
        foreach (var particles in new[] { "expLoopParticles", "expExplosionParticles", "starProgressParticles" })
            Set(step, particles, Child(particles, go).AddComponent<ParticleSystem>());
        Set(step, "btnWatchAds", Child("WatchAds", go, typeof(RectTransform)).AddComponent<Button>());
        exitButton = Child("Exit", go, typeof(RectTransform)).AddComponent<Button>();
        // Exit is wired to CollectSessionCurrencies, which is what credits the run's currencies in
        // the summary test.
        exitButton.onClick.AddListener(step.CollectSessionCurrencies);
        Set(step, "btnExit", exitButton);
        // Each label sits in its own group child, named after the field it fills.
        foreach (var label in new[] { "txtLevelValue", "txtSoftCurrencyValue", "txtHardCurrencyValue", "txtExpirence", "txtTotalScoreValue" })
            Set(step, label, Label(Child(label + "Group", go, typeof(RectTransform))));
        var bar = Child("Bar", go, typeof(RectTransform), typeof(CanvasGroup)).AddComponent<AnimatedProgress>();
        Set(bar, "fill", bar.gameObject.AddComponent<Image>());
        Set(bar, "canvasGroup", bar.GetComponent<CanvasGroup>());
        Set(step, "progressBar", bar);
        Set(step, "animator", go.AddComponent<Animator>());
        // The step keeps a reference back to its summary panel.
        Set(step, "summaryPanel", summary);
        Set(step, "motivationTransform", Child("Motivation", go, typeof(RectTransform)).transform);
        Set(step, "rewardedButton", Child("DoubleCoins", go, typeof(RectTransform), typeof(Button)).AddComponent<RewardedButton>());
        return step;
    }

    /// <summary>
    /// The coins' flying text: the coins fly to the counter and are credited a second after they start.
    /// </summary>
    private static void CoinsFlyingText(GameObject canvas)
    {
        var go = Child("CoinsFlyingText", canvas, typeof(RectTransform), typeof(GameObjectView));
        var particle = Child("Particles", go).AddComponent<FlyingParticle>();
        Set(particle, "ps", Child("System", particle.gameObject).AddComponent<ParticleSystem>());
        Set(particle, "target", go.transform);
        // With a 1 s callback, the summary test sees 0 coins right after Exit and 40 after ticking
        // 1.2 s.
        Set(particle, "callbackTime", 1f);
        var text = go.AddComponent<FlyingText>();
        Set(text, "id", "coins");
        Set(text, "text", Label(go));
        Set(text, "flyingParticle", particle);
        // The registrator holds only this text, so coins are the one currency that waits for a
        // flight.
        Set(go.AddComponent<FlyingTextRegistrator>(), "flyingTexts", new[] { text });
    }

    /// <summary>
    /// The boot scene's popups with the level reward popup, which its hide sequence fades out and deactivates.
    /// </summary>
    private static LevelRewardPopup RewardPopup()
    {
        // The popup tree stays inactive while PopUpsManager's fields are set, and is activated at
        // the end.
        var popups = new GameObject("Popups", typeof(RectTransform));
        popups.SetActive(false);
        var go = Child("LevelReward", popups, typeof(RectTransform), typeof(CanvasGroup));
        // Hidden until a level reward calls for it.
        go.SetActive(false);
        var popup = go.AddComponent<LevelRewardPopup>();
        foreach (var label in new[] { "txtTitle", "txtAmount" })
            Set(popup, label, Label(go, label));
        Set(popup, "imgIcon", Child("Icon", go, typeof(RectTransform)).AddComponent<Image>());
        var show = Child("Show", go).AddComponent<UIAnimSequence>();
        // Neither sequence changes activation when it starts; only the hide sequence deactivates
        // its object, once it completes.
        show.ActivationStyle = UIAnimSequence.ActivationStyles.None;
        Set(popup, "showSequence", show);
        var hide = go.AddComponent<UIAnimSequence>();
        hide.ActivationStyle = UIAnimSequence.ActivationStyles.None;
        hide.DisableOnComplete = true;
        // Fades the popup to alpha 0 over 0.3 s; together with DisableOnComplete, this leaves the
        // popup inactive, which the reward test checks after OnTap.
        hide.Steps.Add(new UIAnimSequenceStep { SequenceType = SequenceTypes.Fade, TargetObject = go, MotionType = MotionTypes.To, Alpha = 0f, Duration = 0.3f });
        Set(popup, "hideSequence", hide);
        var simple = Child("Simple", popups, typeof(RectTransform), typeof(GameObjectView));
        simple.SetActive(false);
        var manager = popups.AddComponent<PopUpsManager>();
        Set(manager, "levelingRewardPopup", popup);
        // The manager also needs its simple popup wired.
        Set(manager, "simpleImageTextPopup", simple.AddComponent<SimpleImageTextPopup>());
        popups.SetActive(true);
        return popup;
    }

    private static int Amount(CurrencyType type) => App.Economy.GetCurrency(type).amount;

    /// <summary>
    /// An obstacle kills the player; the Continue dialog opens 2.2 s (real time) later.
    /// </summary>
    private void Die()
    {
        // A static obstacle made from the scene's prefab.
        var obstacle = MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f);
        // Spawned 1.5 units above the player; the test then waits for the Continue state that the
        // hit leads to.
        GameplayCore.Spawner.SpawnTrackObject<ObstacleBase>(obstacle, Player.transform.position + Vector3.up * 1.5f);
        TickUntil(() => GameplayCore.GameStateController.State == GameState.Continue);
        // 2.3 s covers the 2.2 s delay before the dialog opens; the cast truncates, so this is the
        // whole number of frames that fit in 2.3 s.
        Tick((int)(2.3f / Frame));
    }

    [Fact]
    public void PaidContinue_ChargesTheCost_AndResumesTheRun()
    {
        // 3 gems, enough for the paid continue.
        MApi.Economy.AddCurrency("gems", 3);
        Die();
        Assert.True(continuePanel.gameObject.activeSelf);
        Assert.True(continueButton.gameObject.activeSelf);

        continueButton.onClick.Invoke();

        // Continuing cost one gem (3 becomes 2). The run returns to Intro with the player alive,
        // the HUD reopened and the dialog closed.
        Assert.Equal(2, Amount(CurrencyType.HardCurrency));
        Assert.Equal(GameState.Intro, GameplayCore.GameStateController.State);
        Assert.NotNull(Player);
        Assert.True(hud.gameObject.activeSelf);
        Assert.False(continuePanel.gameObject.activeSelf);
    }

    [Fact]
    public void ContinueWithoutEnoughCurrency_AndNoAd_EndsTheRunIntoTheSummary()
    {
        // With no gems and no ad ready, the dialog has nothing to offer: by the time Die returns,
        // the run is Finished, the player is gone and the summary is open.
        Assert.False(RewardedAds.IsAdReady);
        Die();

        Assert.Equal(0, Amount(CurrencyType.HardCurrency));
        Assert.Equal(GameState.Finished, GameplayCore.GameStateController.State);
        Assert.Null(Player);
        Assert.False(continuePanel.gameObject.activeSelf);
        Assert.True(summaryPanel.gameObject.activeSelf);
    }

    [Fact]
    public void DeclinedContinue_EndsTheRunIntoTheSummary()
    {
        MApi.Economy.AddCurrency("gems", 3);
        Die();

        // Skipping spends nothing, so all 3 gems remain.
        skipButton.onClick.Invoke();

        Assert.Equal(3, Amount(CurrencyType.HardCurrency));
        Assert.Equal(GameState.Finished, GameplayCore.GameStateController.State);
        Assert.True(summaryPanel.gameObject.activeSelf);
    }

    [Fact]
    public void TimedOutContinue_EndsTheRunIntoTheSummary()
    {
        MApi.Economy.AddCurrency("gems", 3);
        Die();

        // The countdown is started by hand here.
        continuePanel.StartTimer();
        // 4.5 s is still inside the 5-second continueTime; one more second carries it past.
        Tick((int)(4.5f / Frame));
        Assert.Equal(GameState.Continue, GameplayCore.GameStateController.State);
        Tick((int)(1f / Frame));

        Assert.Equal(3, Amount(CurrencyType.HardCurrency));
        Assert.Equal(GameState.Finished, GameplayCore.GameStateController.State);
        Assert.True(summaryPanel.gameObject.activeSelf);
    }

    [Fact]
    public void Summary_CreditsTheRunsCurrencyAndExperienceOnce_AndClosingLoadsTheHub()
    {
        // Block count set before the run; after the summary, the games-in-row counter reads 1.
        Set(MApi.Utils.GetConfig<AdsShowingConfig>(), "bonusAdsBlockCount", 3);
        // The run's takings: 40 coins, 2 gems and 50 experience.
        GameplayCore.Session.SoftCurrency = 40;
        GameplayCore.Session.HardCurrency = 2;
        GameplayCore.Session.Experience = 50;
        Die();
        var progress = summaryPanel.GetComponentInChildren<ProgressSubpanel>();
        Assert.True(progress.gameObject.activeSelf);

        // The progress step's animation events, then the player taps Exit when it is done.
        progress.PlayProgressAnimation();
        // Experience is credited while the animation runs, before Exit is tapped; the 30 extra
        // frames let the step play on before the tap.
        TickUntil(() => MApi.Leveling.GetCurrentExperience() > 0f);
        Tick(30);
        exitButton.onClick.Invoke();

        // The coins are credited when their flight ends; the gems have no flying text and are credited at once.
        Assert.Equal(0, Amount(CurrencyType.SoftCurrency));
        // The gems and the experience are already in place right after Exit.
        Assert.Equal(2, Amount(CurrencyType.HardCurrency));
        Assert.Equal(50f, MApi.Leveling.GetCurrentExperience());
        // 1.2 s passes the coins' 1 s flight callback.
        Tick((int)(1.2f / Frame));
        Assert.Equal(40, Amount(CurrencyType.SoftCurrency));
        // Crediting the coins does not by itself move to the hub.
        Assert.NotEqual("Hub", SceneManager.GetActiveScene().name);

        // No ad is ready, so the bonus ad step is skipped, and no interstitial holds the way to the hub.
        TickUntil(() => SceneManager.GetActiveScene().name == "Hub");

        // The same totals after reaching the hub show that nothing was credited a second time.
        Assert.Equal(40, Amount(CurrencyType.SoftCurrency));
        Assert.Equal(2, Amount(CurrencyType.HardCurrency));
        Assert.Equal(50f, MApi.Leveling.GetCurrentExperience());
        Assert.Equal(1, App.PlayerProfile.PlayerAdsData.GamesInRowWithBonusAdBlocked);
    }

    [Fact]
    public void SummaryOpenedAgain_StartsAtItsFirstStep()
    {
        Die();
        var progress = summaryPanel.GetComponentInChildren<ProgressSubpanel>();
        Assert.True(progress.gameObject.activeSelf);

        // Switching to the HUD and back reopens the summary, and its first step, progress, must be
        // the one showing.
        GameplayCore.GameUIPanelManager.Open("GameHUD");
        GameplayCore.GameUIPanelManager.Open("SummaryScreen");

        Assert.True(summaryPanel.gameObject.activeSelf);
        Assert.True(progress.gameObject.activeSelf);
    }

    private static List<LevelingData> ThreeLevels()
    {
        // A third level, so the run's experience stays below the top of the table.
        var config = MApi.Utils.GetConfig<PlayerLevelingConfig>();
        // The table is a private list read by reflection; adding to it changes the live config
        // that MApi returns for the rest of the test.
        var levels = (List<LevelingData>)typeof(PlayerLevelingConfig).GetField("experienceLevels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(config);
        // Level 3 at 250 experience; with only two levels, 120 experience would pass the last one.
        levels.Add(new LevelingData { level = 3, experience = 250 });
        return levels;
    }

    [Fact]
    public void SummaryLevelUp_WithoutAReward_DoesNotWaitForARewardPopup()
    {
        ThreeLevels();
        // 120 experience passes level 2's 100 but not level 3's 250, so the player should end on
        // level 2.
        GameplayCore.Session.Experience = 120;
        Die();
        var progress = summaryPanel.GetComponentInChildren<ProgressSubpanel>();

        progress.PlayProgressAnimation();
        // The animator flag "progress-finished" marks the step's end; with no reward at level 2 it
        // is reached without any popup.
        TickUntil(() => progress.GetComponent<Animator>().GetBool("progress-finished"));

        Assert.Equal(2, MApi.Leveling.GetCurrentLevel());
        Assert.Equal(120f, MApi.Leveling.GetCurrentExperience());
    }

    [Fact]
    public void SummaryLevelUp_WithAReward_ShowsItsPopup_AndGoesOnWhenItIsClosed()
    {
        ThreeLevels();
        // A single reward at level 2: 30 coins, set through reflection on the private rewards
        // list.
        typeof(PlayerLevelingConfig).GetField("rewards", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(MApi.Utils.GetConfig<PlayerLevelingConfig>(),
            new List<LevelingRewardData> { new LevelingRewardData { level = 2, count = 30, reward = ScriptableObject.CreateInstance<SoftCurrencyReward>() } });
        // Built before the run, so PopUpsManager is in place when the level-up happens.
        var popup = RewardPopup();
        GameplayCore.Session.Experience = 120;
        Die();
        var progress = summaryPanel.GetComponentInChildren<ProgressSubpanel>();

        progress.PlayProgressAnimation();
        TickUntil(() => popup.gameObject.activeSelf);

        Assert.Equal("30", Array.Find(popup.GetComponentsInChildren<TextMeshProUGUI>(), t => t.name == "txtAmount").text);
        // The 30 coins are credited as the popup appears, before it is closed.
        Assert.Equal(30, Amount(CurrencyType.SoftCurrency));
        // After 120 more frames without a tap, the step is still waiting.
        Tick(120);
        Assert.False(progress.GetComponent<Animator>().GetBool("progress-finished"));

        // Closing plays the 0.3 s fade and deactivates the popup, after which the progress step
        // finishes.
        popup.OnTap();
        TickUntil(() => progress.GetComponent<Animator>().GetBool("progress-finished"));

        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(2, MApi.Leveling.GetCurrentLevel());
        Assert.Equal(120f, MApi.Leveling.GetCurrentExperience());
    }
}
