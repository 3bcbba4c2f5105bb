/*
 * Builds hub screens by hand, one per test, over the meta services that StartMeta binds, or
 * StartMetaWithUi, which adds UIInstaller. Each test checks what a tap or a value change does to
 * currencies, energy, upgrades, settings, worlds and onboarding. The constructor points
 * GAME_DATA_DIR at a fresh temp folder, clears statics and unmutes audio, then registers one
 * shared set of configs: a three-level armor upgrade, an unlocked and a locked tier, two worlds
 * with bosses and a 30-coin reward on the first, leveling, energy purchases and the rest. Tests
 * that need App and its WorldsController call StartApp after StartMeta.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Core;
using Core.Application;
using FenteRa.Installers;
using FenteRa.Leveling.Api;
using FenteRa.Leveling.Implementation.Configs;
using Game.Configs;
using Game.Items.Upgrades;
using Game.Leveling.Rewards;
using Game.Shop.Config;
using Game.Shop.UI.Slots;
using Game.Tutorial;
using Game.UI.Configs;
using Game.Worlds;
using HUB.Scripts.Buttons;
using HUB.Scripts.Garage;
using HUB.Scripts.Panels;
using HUB.Scripts.Panels.MainMenu;
using HUB.Scripts.Panels.Options;
using HUB.Scripts.Popups;
using HUB.Scripts.UI;
using HUB.Scripts.Widgets;
using HUB.Scripts.Widgets.Currency;
using HUB.Scripts.Widgets.ProgressBar;
using HUB.Scripts.Widgets.SpriteTexts;
using HUB.Scripts.Widgets.Upgrades;
using HUB.Scripts.Widgets.Value;
using HUB.Scripts.Widgets.Value.PlayerLevelValue;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.Audio.API;
using SELNOMEX.Utils.Configs.API;
using Shared.CurrencyTranslation;
using Shared.Helpers.IconManager;
using Shared.Installers;
using Shared.WindowSystem;
using Shared.WindowSystem.Popups;
using Shared.WindowSystem.Views;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Zenject;
using static MetaScene;

/// <summary>
/// The hub jobs through the hub's own screens, built as the hub scene holds them, over the meta
/// models that MetaInstaller binds in a ProjectContext; saves go to a temp data folder.
/// </summary>
public class UiTests : IDisposable
{
    /// <summary>
    /// A new folder name for each test instance, so saves never mix between tests; Dispose deletes
    /// it.
    /// </summary>
    private readonly string dataDir = Path.Combine(Path.GetTempPath(), "ui-tests-" + Guid.NewGuid().ToString("N"));
    private readonly ArmorUpgradeConfig armor;
    private readonly TierUpgradeConfig tier, lockedTier;
    private readonly WorldsConfig worlds;

    public UiTests()
    {
        // Set before statics are reset and before any config or save is touched, so everything
        // saved during the test goes under this folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        ResetStatics();
        HAudio.Music.SetMute(false);
        HAudio.Sound.SetMute(false);

        // Levels priced 0, 60 and 500 coins. From the starting 100 coins, the first upgrade costs
        // 60 and leaves 40, and the next at 500 is out of reach until coins are added.
        armor = Config<ArmorUpgradeConfig>("{'upgradeID':'armor','levels':[" +
            "{'upgradePrice':{'id':'coins','amount':0}},{'upgradePrice':{'id':'coins','amount':60}},{'upgradePrice':{'id':'coins','amount':500}}]}");
        tier = Config<TierUpgradeConfig>("{'upgradeID':'tier1','levels':[{'upgradePrice':{'id':'coins','amount':0},'iconPreset':{}}]}");
        // Locked at start and priced 60 coins; the garage test buys it and is left with 100 - 60 =
        // 40.
        lockedTier = Config<TierUpgradeConfig>("{'upgradeID':'tier2','startsUnlocked':false,'tierName':'Hawk','levels':[{'upgradePrice':{'id':'coins','amount':60},'levelToUpgrade':1}]}");
        var gun = Config<MainWeaponUpgradeConfig>("{'upgradeID':'gun','levels':[{}]}");
        var sideGun = Config<SideWeaponUpgradeConfig>("{'upgradeID':'side_gun','levels':[{}]}");
        // Both tiers share the same armor, gun and side gun items, so the garage's upgrade widgets
        // have configs on either page.
        foreach (var item in new[] { tier.GetItem(0), lockedTier.GetItem(0) })
            (item.armorItem, item.damageItem, item.sideDamageItem) = (armor, gun, sideGun);
        var tiers = Config<TierListConfig>("{}");
        // Tiers are listed in page order: tier1, then tier2.
        tiers.tiers.AddRange(new[] { tier, lockedTier });
        // Two free worlds with finish points 100 and 200; the loop below gives each a boss named
        // after it.
        worlds = Config<WorldsConfig>("{'upgradeID':'worlds','levels':[" +
            "{'upgradePrice':{'id':'coins','amount':0},'WorldName':'Desert','FinishPoints':100}," +
            "{'upgradePrice':{'id':'coins','amount':0},'WorldName':'Ice','FinishPoints':200}]}");
        foreach (var world in worlds.GetAllItems())
            world.Boss = Config<BossConfig>("{'agentName':'Boss of " + world.WorldName + "'}");
        // The first world pays 30 coins when finished, which the world slot test sees as 100
        // becoming 130.
        worlds.GetItem(0).Rewards.Add(new LevelingRewardData { count = 30, reward = ScriptableObject.CreateInstance<SoftCurrencyReward>() });

        HConfigs.AddConfigs(Currencies());
        // With freeEnergyGameCount 0, the first Play already spends energy (5 becomes 4). The two
        // energy purchases cost 3 and 2 gems, with execute types 0 and 1.
        HConfigs.AddConfigs(new List<AbstractConfig>
        {
            Config<GameConfig>("{'freeEnergyGameCount':0}"),
            Config<PlayerLevelingConfig>("{'experienceLevels':[{'level':1,'experience':0},{'level':2,'experience':100}]}"),
            Config<AdsShowingConfig>("{}"),
            Config<HBIAnalyticsConfig>("{}"),
            Config<ABGroupConfig>("{}"),
            Config<EnergyCurrencyPurchasesConfig>("{'products':[{'fromCurrency':{'id':'gems','amount':3},'executeType':0},{'fromCurrency':{'id':'gems','amount':2},'executeType':1}]}"),
            armor, gun, sideGun, tier, lockedTier, tiers, worlds,
        });
    }

    public void Dispose()
    {
        // Statics are cleared first; the folder and everything written to it are then removed.
        ResetStatics();
        if (Directory.Exists(dataDir))
            Directory.Delete(dataDir, true);
    }

    /// <summary>
    /// The boot scene's ProjectContext running MetaInstaller and UIInstaller.
    /// </summary>
    private static void StartMetaWithUi()
    {
        // Inactive while the installers are attached, so ProjectContext has both when it wakes on
        // activation.
        var go = new GameObject("ProjectContext");
        go.SetActive(false);
        var context = go.AddComponent<ProjectContext>();
        context.Installers = new MonoInstaller[] { go.AddComponent<MetaInstaller>(), go.AddComponent<UIInstaller>() };
        go.SetActive(true);
    }

    private static T Get<T>(object target, string field)
    {
        // Searches the runtime type first, then each base type, public or not, so private fields
        // declared on a base class are found.
        FieldInfo info = null;
        for (var type = target.GetType(); info == null; type = type.BaseType)
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return (T)info.GetValue(target);
    }

    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // A null parent leaves the object at the scene root, as the upgrade widget and the
        // particle target use it.
        go.transform.parent = parent?.transform;
        return go;
    }

    private static TextMeshProUGUI Label(GameObject parent) => Child("Label", parent, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();

    private static void Tap(Button button) => button.onClick.Invoke();

    /// <summary>
    /// Flipping isOn fires the toggle's value-changed listeners, as a tap would.
    /// </summary>
    private static void Tap(Toggle toggle) => toggle.isOn = !toggle.isOn;

    private static int Amount(CurrencyType type) => App.Economy.GetCurrency(type).amount;

    /// <summary>
    /// App with its WorldsController child, as the boot scene holds it.
    /// </summary>
    private App StartApp()
    {
        var go = new GameObject("App");
        // App stays inactive until its sound controller and a WorldsController holding the worlds
        // config are attached.
        go.SetActive(false);
        var app = go.AddComponent<App>();
        Child("Sound", go).AddComponent<Core.Sound.SoundController>();
        var controller = Child("Worlds", go).AddComponent<WorldsController>();
        Set(controller, "config", worlds);
        Set(app, "worldsController", controller);
        go.SetActive(true);
        // One tick after activation, so App's start-up has run before the test acts.
        EngineLoop.Tick(0.02f);
        return app;
    }

    private (Button play, PanelBase energyPanel) HubPage()
    {
        var canvas = new GameObject("HubCanvas", typeof(RectTransform));
        canvas.SetActive(false);
        var energy = Child("EnergyPanel", canvas, typeof(RectTransform), typeof(GameObjectView));
        var energyPanel = energy.AddComponent<EnergyPanel>();
        foreach (var field in new[] { "refillSlot", "moreMaxSlot" })
            Set(energyPanel, field, Child(field, energy, typeof(RectTransform), typeof(Button)).AddComponent<ShopSlot>());
        // The id the panel is opened by; the no-energy test expects this panel to open.
        energyPanel.Id = "Energy";
        var manager = canvas.AddComponent<PanelManager>();
        var page = Child("MainHub", canvas, typeof(RectTransform));
        var slot = Set(page.AddComponent<UITierSlot>(), "icon", Child("Tier", page, typeof(RectTransform)).AddComponent<Image>());
        var play = Child("Play", page, typeof(RectTransform)).AddComponent<Button>();
        // MainHubSubpanel gets the tier slot, the play button and the panel manager it opens
        // panels through.
        var hub = page.AddComponent<MainHubSubpanel>();
        Set(hub, "tierSlot", slot);
        Set(hub, "playButton", play);
        Set(hub, "panelManager", manager);
        canvas.SetActive(true);
        return (play, energyPanel);
    }

    [Fact]
    public void Play_SpendsOneEnergy_AndLoadsTheGameplayScene()
    {
        StartMeta();
        var (play, energyPanel) = HubPage();

        // One tap plus one tick spends one of the five energy and loads the Gameplay scene.
        Tap(play);
        EngineLoop.Tick(0.02f);

        Assert.Equal(4, Amount(CurrencyType.Energy));
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Play_WithoutEnergy_OpensTheEnergyPanel_WhoseRefillSlotRefillsItForGems()
    {
        StartMeta();
        var (play, energyPanel) = HubPage();
        Assert.True(App.Energy.IsEnergyFull);
        // Takes all 5 energy, so Play cannot start a run.
        App.Economy.TryRemoveCurrency(CurrencyType.Energy, 5);

        Tap(play);
        EngineLoop.Tick(0.02f);

        Assert.Equal(0, Amount(CurrencyType.Energy));
        Assert.NotEqual("Gameplay", SceneManager.GetActiveScene().name);
        Assert.True(energyPanel.gameObject.activeSelf);

        // The refill slot restores 5 energy; the 2 gems left match paying the 3-gem product.
        Tap(Get<ShopSlot>(energyPanel, "refillSlot").GetComponent<Button>());

        Assert.Equal(5, Amount(CurrencyType.Energy));
        Assert.Equal(2, Amount(CurrencyType.HardCurrency));
    }

    [Fact]
    public void ShopPage_ExchangeSlot_ShowsItsPrice_AndConvertsGemsToCoins()
    {
        // Drops the constructor's configs and loads the game's MasterConfig assets instead, so the
        // slot prices come from the game's own data.
        ResetStatics();
        HConfigs.AddConfigs(((MasterConfig)Host.AssetLoader.LoadAll(Host.Program.FindAssets())["MasterConfig"]).GetAll());
        StartMeta();
        var page = new GameObject("Shop", typeof(RectTransform));
        page.SetActive(false);
        // Four slots, but only the fourth gets a price label, and that is the slot the test checks
        // and taps.
        var slots = Enumerable.Range(0, 4).Select(i => Child("Slot", page, typeof(RectTransform), typeof(Button)).AddComponent<ShopSlot>()).ToArray();
        var price = Child("Price", slots[3].gameObject, typeof(RectTransform), typeof(TextMeshProUGUI)).AddComponent<CurrencyTextWithSprite>();
        Set(slots[3], "txtPrice", price);
        Set(page.AddComponent<ShopSubpanel>(), "slots", slots);
        page.SetActive(true);
        Assert.Equal("<sprite=0> 10", price.GetComponent<TextMeshProUGUI>().text);

        Tap(slots[3].GetComponent<Button>());

        // Paying empties the gems and brings the coins to 299.
        Assert.Equal(0, Amount(CurrencyType.HardCurrency));
        Assert.Equal(299, Amount(CurrencyType.SoftCurrency));
    }

    private static (UpgradeWidget widget, UpgradeButton button, TextMeshProUGUI price) Widget(GameObject parent)
    {
        // Inactive until all its fields are set.
        var widgetObject = Child("UpgradeWidget", parent, typeof(RectTransform));
        widgetObject.SetActive(false);
        var button = Child("Upgrade", widgetObject, typeof(RectTransform), typeof(Button)).AddComponent<UpgradeButton>();
        var price = Label(widgetObject);
        var widget = widgetObject.AddComponent<UpgradeWidget>();
        // Set returns the widget, so the LevelsWidget holding its level text is what goes into
        // levelsWidget.
        Set(widget, "levelsWidget", Set(widgetObject.AddComponent<LevelsWidget>(), "levelText", Label(widgetObject)));
        Set(widget, "upgradeButton", button);
        Set(widget, "upgradePriceLabel", price);
        Set(widget, "currencyIcon", Child("Icon", widgetObject, typeof(RectTransform), typeof(Image)).AddComponent<SpriteSetter>());
        widgetObject.SetActive(true);
        return (widget, button, price);
    }

    [Fact]
    public void TopBarButton_PagesTheMainMenu()
    {
        var canvas = new GameObject("HubCanvas", typeof(RectTransform));
        canvas.SetActive(false);
        var pages = Child("Pages", canvas, typeof(RectTransform));
        var scroll = pages.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)Child("Content", pages, typeof(RectTransform)).transform;
        // One page per SubPanelType name, in enum order, so a page index equals the enum value.
        foreach (var name in Enum.GetNames(typeof(MainMenuPanel.SubPanelType)))
            Child(name, scroll.content.gameObject, typeof(RectTransform));
        var snap = pages.AddComponent<HorizontalScrollSnap>();
        var button = Child("HubButton", canvas, typeof(RectTransform), typeof(Button));
        // The button's target page is MainHub's enum value; tapping must make that the current
        // page.
        Set(Set(button.AddComponent<UpperPanelNavigationButton>(), "scrollSnap", snap), "scrollSnapIndexToGo", (int)MainMenuPanel.SubPanelType.MainHub);
        canvas.SetActive(true);

        Tap(button.GetComponent<Button>());

        Assert.Equal((int)MainMenuPanel.SubPanelType.MainHub, snap.CurrentPage);
    }

    [Fact]
    public void UpgradeButton_UpgradesWhenAffordable_OpensTheNotEnoughCurrencyPopupWhenNot_AndDoesNothingAtMax()
    {
        var popups = new GameObject("Popups", typeof(RectTransform));
        popups.SetActive(false);
        var notEnough = Child("NotEnough", popups, typeof(RectTransform), typeof(GameObjectView));
        notEnough.SetActive(false);
        var simple = Child("Simple", popups, typeof(RectTransform), typeof(GameObjectView));
        simple.SetActive(false);
        var manager = popups.AddComponent<PopUpsManager>();
        Set(manager, "notEnoughCurrencyPopup", notEnough.AddComponent<NotEnoughCurrencyPopup>());
        Set(manager, "simpleImageTextPopup", simple.AddComponent<SimpleImageTextPopup>());
        popups.SetActive(true);
        // The popups are wired and active before the meta and UI installers start.
        StartMetaWithUi();

        var (widget, button, price) = Widget(null);
        widget.SetUpgradeTemplate(armor);

        // 100 coins less 60 for level 1 leave 40, and the label moves on to the next level's 500.
        Tap(button.GetComponent<Button>());

        Assert.Equal(1, armor.CurrentLevel);
        Assert.Equal(40, Amount(CurrencyType.SoftCurrency));
        Assert.Equal("500", price.text);
        Assert.False(notEnough.activeSelf);

        // 40 is short of 500, so nothing changes and the not-enough-currency popup opens instead.
        Tap(button.GetComponent<Button>());

        Assert.Equal(1, armor.CurrentLevel);
        Assert.Equal(40, Amount(CurrencyType.SoftCurrency));
        Assert.True(notEnough.activeSelf);

        // 1040 coins: the next tap buys level 2 for 500, leaving 540, and the label reads MAX.
        FenteRa.Api.MApi.Economy.AddCurrency("coins", 1000);
        Tap(button.GetComponent<Button>());
        Assert.Equal("MAX", price.text);
        // At the top level, a further tap charges nothing and keeps level 2.
        Tap(button.GetComponent<Button>());

        Assert.Equal(2, armor.CurrentLevel);
        Assert.Equal(540, Amount(CurrencyType.SoftCurrency));
    }

    [Fact]
    public void MusicAndSoundToggles_ChangeTheSettingsAndTheMute()
    {
        StartMeta();
        var music = new GameObject("Music", typeof(RectTransform), typeof(Toggle));
        music.AddComponent<MusicToggle>();
        var sound = new GameObject("Sound", typeof(RectTransform), typeof(Toggle));
        sound.AddComponent<SfxToggle>();
        // Both settings start on.
        Assert.True(music.GetComponent<Toggle>().isOn);

        Tap(music.GetComponent<Toggle>());
        Tap(sound.GetComponent<Toggle>());

        Assert.False(App.PlayerProfile.SettingsData.MusicOn);
        Assert.False(App.PlayerProfile.SettingsData.SoundOn);
        Assert.True(HAudio.Music.IsMuted);
        Assert.True(HAudio.Sound.IsMuted);

        // Turning music back on unmutes music alone; sound stays muted.
        Tap(music.GetComponent<Toggle>());

        Assert.True(App.PlayerProfile.SettingsData.MusicOn);
        Assert.False(HAudio.Music.IsMuted);
        Assert.True(HAudio.Sound.IsMuted);
    }

    [Fact]
    public void UpperPanelWidgets_FollowTheCurrenciesAndTheLevel()
    {
        StartMeta();
        StartApp();
        var bar = new GameObject("UpperPanel", typeof(RectTransform));
        bar.SetActive(false);
        // Gives each widget a text label. Only a CurrencyWidget also gets a config holding the
        // currency type's integer value; for the other widgets the type argument is unused.
        T Shown<T>(string name, CurrencyType type) where T : ValueWidget
        {
            var widget = Set(Child(name, bar, typeof(RectTransform)).AddComponent<T>(), "text", Label(bar));
            return widget is CurrencyWidget ? Set(widget, "config", Config<CurrencyWidgetConfig>("{'currencyType':" + (int)type + "}")) : widget;
        }
        var coins = Shown<CurrencyWidget>("Coins", CurrencyType.SoftCurrency);
        // The energy widget also needs its infinity image.
        var energy = Set(Shown<EnergyWidget>("Energy", CurrencyType.Energy), "infinityImage", Child("Infinity", bar));
        var level = Shown<PlayerLevelValueWidget>("Level", CurrencyType.SoftCurrency);
        var progress = Child("Progress", bar, typeof(RectTransform)).AddComponent<PlayerLevelProgressBar>();
        Set(progress, "progressImage", Child("Fill", bar, typeof(RectTransform)).AddComponent<Image>());
        bar.SetActive(true);
        string Text(ValueWidget widget) => Get<TextMeshProUGUI>(widget, "text").text;
        // 100 coins, 5 of 5 energy and level 1 at the start.
        Assert.Equal(new[] { "100", "5/ 5", "1" }, new[] { Text(coins), Text(energy), Text(level) });

        // After spending 60 coins and one energy and gaining 50 experience, the widgets read 40,
        // 4/ 5 and still 1, and the bar fills to 50 / 100 = 0.5.
        App.Economy.TryRemoveCurrency(CurrencyType.SoftCurrency, 60);
        App.Energy.ConsumeEnergy();
        FenteRa.Api.MApi.Leveling.AddExperience(50);

        Assert.Equal(new[] { "40", "4/ 5", "1" }, new[] { Text(coins), Text(energy), Text(level) });
        Assert.Equal(0.5f, Get<Image>(progress, "progressImage").fillAmount);

        // Another 50 reaches level 2's 100.
        FenteRa.Api.MApi.Leveling.AddExperience(50);

        Assert.Equal("2", Text(level));

        // Holding Alpha8 for three frames must leave the coins at 40.
        Input.SetKey(KeyCode.Alpha8, true);
        EngineLoop.RunFrames(3, 0.02f);
        Input.SetKey(KeyCode.Alpha8, false);

        Assert.Equal(40, Amount(CurrencyType.SoftCurrency));
    }

    [Fact]
    public void LevelingCircle_FirstEnabledAtMaxLevel_ShowsTheLastPageFull()
    {
        StartMeta();
        // 100 experience takes the player to level 2, the top of the two-level table.
        FenteRa.Api.MApi.Leveling.AddExperience(100);
        var go = new GameObject("LevelingCircle", typeof(RectTransform));
        go.SetActive(false);
        var template = Child("Reward", go, typeof(RectTransform)).AddComponent<HUB.Scripts.Widgets.LevelingCircle.RewardInfoWidget>();
        var circle = go.AddComponent<HUB.Scripts.Widgets.LevelingCircle.LevelingCircleWidget>();
        Set(circle, "progressImage", Child("Fill", go, typeof(RectTransform)).AddComponent<Image>());
        Set(circle, "rewardImageTemplate", template);
        Set(circle, "rewardLevel", Label(go));
        // Two levels shown per page.
        Set(circle, "config", Config<HUB.Scripts.Widgets.LevelingCircle.LevelingCircleConfig>("{'levelsToShow':2}"));

        // Labels are built when the circle is first enabled, already at the last level: they read
        // 1 and 2, and the fill is full.
        go.SetActive(true);

        Assert.Equal(new[] { "1", "2" }, Get<List<TextMeshProUGUI>>(circle, "spawnedLevelLabels").Select(label => label.text));
        Assert.Equal(1f, Get<Image>(circle, "progressImage").fillAmount);
    }

    [Fact]
    public void SensitivitySlider_WritesTheInputSensitivity()
    {
        StartMeta();
        var slider = new GameObject("Sensitivity", typeof(RectTransform), typeof(Slider)).AddComponent<InputSensitivitySlider>().GetComponent<Slider>();
        // The slider starts at the stored sensitivity; moving it writes the new value back to the
        // profile.
        Assert.Equal(App.PlayerProfile.SettingsData.InputSensitivity, slider.value);

        slider.value = 0.25f;

        Assert.Equal(0.25f, App.PlayerProfile.SettingsData.InputSensitivity);
    }

    [Fact]
    public void Garage_ShowsALockedTiersPrice_AndItsBuyButtonUnlocksAndSelectsIt()
    {
        StartMeta();
        StartApp();
        var go = new GameObject("Garage", typeof(RectTransform), typeof(GameObjectView));
        go.SetActive(false);
        var pages = Child("Pages", go, typeof(RectTransform));
        var scroll = pages.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)Child("Content", pages, typeof(RectTransform)).transform;
        // Two pages, one per tier, in the order GarageObjects lists them.
        Child("Tier1", scroll.content.gameObject);
        Child("Tier2", scroll.content.gameObject);
        var snap = pages.AddComponent<HorizontalScrollSnap>();
        var upgrades = Child("Upgrades", go, typeof(RectTransform)).AddComponent<GarageUpgradesView>();
        foreach (var field in new[] { "healthUpgradeWidget", "gunUpgradeWidget", "sidegunUpgradeWidget" })
            Set(upgrades, field, Widget(upgrades.gameObject).widget);
        var locked = Child("Locked", go, typeof(RectTransform)).AddComponent<LockedTierView>();
        var buy = Child("Buy", locked.gameObject, typeof(RectTransform), typeof(Button)).AddComponent<UpgradeButton>();
        var price = Child("Price", locked.gameObject, typeof(RectTransform), typeof(TextMeshProUGUI)).AddComponent<CurrencyTextWithSprite>();
        Set(locked, "buyTierButton", buy);
        Set(locked, "priceLabel", price);
        Set(locked, "lockedItemInfoLabel", Label(locked.gameObject));
        var panel = go.AddComponent<GaragePanel>();
        Set(panel, "scrollSnap", snap);
        Set(panel, "garageObjects", Set(go.AddComponent<GarageObjects>(), "tiers", new List<TierUpgradeConfig> { tier, lockedTier }));
        Set(panel, "upgradesView", upgrades);
        Set(panel, "lockedTierView", locked);
        Set(panel, "textTierName", Label(go));
        // The page-change event drives the panel, as scrolling would in the scene.
        snap.OnSelectionPageChangedEvent.AddListener(panel.OnPageChanged);
        go.SetActive(true);
        // Page 0 is the unlocked tier, so the upgrades view shows.
        Assert.True(upgrades.gameObject.activeSelf);

        // Page 1 is the locked tier: the locked view replaces the upgrades view and shows the
        // 60-coin price, while the selection stays on tier1.
        snap.GoToScreen(1);

        Assert.True(locked.gameObject.activeSelf);
        Assert.False(upgrades.gameObject.activeSelf);
        Assert.Equal("<sprite=0> 60", price.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("tier1", App.PlayerProfile.SelectedTierID);

        // Buying unlocks the tier for 60 of the 100 coins and selects it, and the upgrades view
        // comes back.
        Tap(buy.GetComponent<Button>());

        Assert.True(lockedTier.IsUnlocked);
        Assert.Equal(40, Amount(CurrencyType.SoftCurrency));
        Assert.True(upgrades.gameObject.activeSelf);
        Assert.False(locked.gameObject.activeSelf);
        Assert.Equal("tier2", App.PlayerProfile.SelectedTierID);
    }

    [Fact]
    public void Lootbox_OpenedFromTheCompanionsPage_PaysAndGivesACompanionCard()
    {
        // With maxAmount 1, a single card exhausts the box.
        var companion = Config<Game.Companions.Config.CompanionItemConfig>("{'upgradeID':'drone','title':'Drone','maxAmount':1,'levels':[{},{}]}");
        // A sprite to compare against the reward icon afterwards.
        companion.icon = new Sprite();
        HConfigs.AddConfigs(new List<AbstractConfig> { companion });
        StartMeta();
        // The 5-gem price is the whole gem balance, so gems end at 0.
        var lootbox = Config<Game.Lootboxes.Lootbox>("{'price':{'id':'gems','amount':5}}");
        Set(lootbox, "companions", new List<Game.Companions.Config.CompanionItemConfig> { companion });

        var canvas = new GameObject("HubCanvas", typeof(RectTransform));
        canvas.SetActive(false);
        var boxPanel = Child("Lootbox", canvas, typeof(RectTransform), typeof(GameObjectView)).AddComponent<LootboxPanel>();
        boxPanel.Id = "lootbox";
        Set(boxPanel, "lootbox", lootbox);
        Set(boxPanel, "rewardIcon", Child("Reward", boxPanel.gameObject, typeof(RectTransform)).AddComponent<Image>());
        Set(boxPanel, "particleSystem", Child("Particles", boxPanel.gameObject).AddComponent<ParticleSystem>());
        var page = Child("Companions", canvas, typeof(RectTransform), typeof(CanvasGroup)).AddComponent<CompanionsSubpanel>();
        var label = Label(page.gameObject);
        Set(page, "panelManager", canvas.AddComponent<PanelManager>());
        Set(page, "lootbox", lootbox);
        Set(page, "txtLootboxPrice", label);
        Set(page, "lootboxCanvas", page.GetComponent<CanvasGroup>());
        canvas.SetActive(true);
        Assert.Equal("<sprite=0> 5", label.text);

        page.OpenLootbox();
        // 20 frames of 0.02 s let the opening finish.
        EngineLoop.RunFrames(20, 0.02f);

        Assert.Equal(0, Amount(CurrencyType.HardCurrency));
        Assert.Equal(1, companion.Amount);
        Assert.Same(companion.icon, Get<Image>(boxPanel, "rewardIcon").sprite);
        // With the only companion at its maximum of 1, the box has nothing left: the label says so
        // and the page stops taking input.
        Assert.Equal("NO MORE BOXES", label.text);
        Assert.False(page.GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void ParticleMotion_RunsItsCallbackOnce_WhenAParticleArrives_NotAtSpawn()
    {
        var go = new GameObject("CoinsMotion");
        var ps = Child("Particles", go).AddComponent<ParticleSystem>();
        var motion = go.AddComponent<HUB.Scripts.UIEffects.FlyingTexts.ParticleMotion>();
        Set(motion, "ps", ps);
        // The particle's target, at the root.
        Set(motion, "target", Child("Target", null).transform);
        var calls = 0;
        motion.Show(Vector3.zero, () => calls++);

        // A particle with its full 1 s of life left has not arrived, so three frames bring no
        // call.
        ps.SetParticles(new[] { new ParticleSystem.Particle { remainingLifetime = 1f, startLifetime = 1f } }, 1);
        EngineLoop.RunFrames(3, 0.02f);

        Assert.Equal(0, calls);

        // With 0.005 s left, the particle ends within the next 0.02 s frame, which counts as
        // arrival; three frames still give exactly one call.
        ps.SetParticles(new[] { new ParticleSystem.Particle { remainingLifetime = 0.005f, startLifetime = 1f } }, 1);
        EngineLoop.RunFrames(3, 0.02f);

        Assert.Equal(1, calls);
    }

    /// <summary>
    /// Built once, as the prefab the worlds panel clones for each world.
    /// </summary>
    private UIWorldSlot WorldSlot(GameObject parent)
    {
        var go = Child("WorldSlot", parent, typeof(RectTransform));
        var slot = go.AddComponent<UIWorldSlot>();
        Set(slot, "txtWorldName", Label(go));
        Set(slot, "txtBossName", Label(go));
        Set(slot, "txtRequiredScore", Label(go));
        Set(slot, "imgWorldIcon", Child("Icon", go, typeof(RectTransform)).AddComponent<Image>());
        Set(slot, "bossAvatar", Child("Boss", go, typeof(RectTransform)).AddComponent<Image>());
        // An empty set of reward slots.
        Set(slot, "rewardsList", Set(go.AddComponent<UIRewardsList>(), "rewardSlots", new Game.UI.Panels.BonusAdReward[0]));
        // The order must match UIWorldSlot.State's values, because Shows reads states[(int)state].
        Set(slot, "states", new[] { Child("Locked", go), Child("Current", go), Child("Completed", go) });
        Set(slot, "currentSequence", Child("CurrentSeq", go).AddComponent<UIAnimSequence>());
        Set(slot, "completedSequence", Child("CompletedSeq", go).AddComponent<UIAnimSequence>());
        return slot;
    }

    private static string Name(UIWorldSlot slot) => Get<TextMeshProUGUI>(slot, "txtWorldName").text;

    private static bool Shows(UIWorldSlot slot, UIWorldSlot.State state) => Get<GameObject[]>(slot, "states")[(int)state].activeSelf;

    [Fact]
    public void WorldSlots_ShowTheirWorlds_AndAFinishedWorldPaysItsRewardsAndUnlocksTheNext()
    {
        StartMeta();
        StartApp();
        // The first world is finished before the panel exists.
        App.Worlds.FinishWorld();

        var go = new GameObject("WorldsPanel", typeof(RectTransform), typeof(GameObjectView));
        go.SetActive(false);
        var panel = go.AddComponent<WorldsPanel>();
        Set(panel, "content", go.transform);
        Set(panel, "config", worlds);
        Set(panel, "slotPrefab", WorldSlot(go));
        // Activation builds one slot per world.
        go.SetActive(true);

        var slots = Get<List<UIWorldSlot>>(panel, "slots");
        Assert.Equal(new[] { "Desert", "Ice" }, slots.Select(Name));
        Assert.True(Shows(slots[0], UIWorldSlot.State.Completed));
        Assert.True(Shows(slots[1], UIWorldSlot.State.Locked));
        // The 30-coin reward has not been paid yet.
        Assert.Equal(100, Amount(CurrencyType.SoftCurrency));

        // After 3 s of frames the reward has been paid (100 + 30 = 130), the last world level is
        // 1, Ice becomes the current world and the panel is marked as shown.
        EngineLoop.RunFrames(150, 0.02f);

        Assert.Equal(130, Amount(CurrencyType.SoftCurrency));
        Assert.Equal(1, App.PlayerProfile.LastWorldLevel);
        Assert.False(App.Worlds.CanBeCompleted);
        Assert.True(Shows(slots[1], UIWorldSlot.State.Current));
        Assert.True(App.PlayerProfile.OnboardingData.WorldsPanelShown);
    }

    private (OnboardingPopup hint, ScrollRect scroll, Button first, Button second) Onboarding()
    {
        // One dialog for game count index 0, gated by WorldsCondition (named by its
        // assembly-qualified type), with two steps of text.
        var config = Config<OnboardingConfig>("{'enabled':true,'onboardingDialogs':[{'index':0," +
            "'additionalCondition':{'_classRef':'" + typeof(Game.Tutorial.OnboardingConditions.WorldsCondition).AssemblyQualifiedName + "'}," +
            "'dialogData':[{'text':'Open the garage'},{'text':'Upgrade the armor'}]}]}");
        config.glow = new GameObject("Glow", typeof(RectTransform));
        var canvas = new GameObject("HubCanvas", typeof(RectTransform));
        canvas.SetActive(false);
        var popup = Child("Hint", canvas, typeof(RectTransform));
        // The hint stays hidden until the controller shows it.
        popup.SetActive(false);
        var hint = popup.AddComponent<OnboardingPopup>();
        hint.textContent = Label(popup);
        hint.movableContent = (RectTransform)Child("Content", popup, typeof(RectTransform)).transform;
        var scroll = Child("Pages", canvas, typeof(RectTransform)).AddComponent<ScrollRect>();
        var first = Child("Garage", canvas, typeof(RectTransform)).AddComponent<Button>();
        var second = Child("Upgrade", canvas, typeof(RectTransform)).AddComponent<Button>();
        var controller = Child("Onboarding", null).AddComponent<OnboardingController>();
        Set(controller, "hint", hint);
        Set(controller, "config", config);
        // This scroll rect is blocked while the onboarding runs.
        Set(controller, "scrollRectsToBlock", new[] { scroll });
        // Highlight order for game count index 0: first, then second.
        Set(controller, "buttonsData", new[] { new ButtonsOnboardingData { gamesCountIndex = 0, buttonsToBeHighlightedInOrder = new[] { first, second } } });
        canvas.SetActive(true);
        // One tick lets the controller decide whether to start.
        EngineLoop.Tick(0.02f);
        return (hint, scroll, first, second);
    }

    [Fact]
    public void Onboarding_ShowsItsFirstStep_AndAdvancesWhenTheHighlightedButtonIsTapped()
    {
        StartMeta();
        StartApp();
        var (hint, scroll, first, second) = Onboarding();

        Assert.True(hint.gameObject.activeSelf);
        Assert.Equal("Open the garage", hint.textContent.text);
        Assert.False(scroll.enabled);

        // One second of frames, so the first step's highlight is running.
        EngineLoop.RunFrames(50, 0.02f);
        // Tapping the wrong button leaves the step where it was.
        Tap(second);
        Assert.Equal("Open the garage", hint.textContent.text);
        Tap(first);

        Assert.True(hint.gameObject.activeSelf);
        Assert.Equal("Upgrade the armor", hint.textContent.text);

        EngineLoop.RunFrames(50, 0.02f);
        // Tapping the last step's button ends the onboarding: the hint hides and scrolling is
        // allowed again.
        Tap(second);

        Assert.False(hint.gameObject.activeSelf);
        Assert.True(scroll.enabled);
    }

    [Fact]
    public void Onboarding_IsNotShown_WhenItsConditionIsNotMet()
    {
        StartMeta();
        StartApp();
        // With WorldsPanelShown already set, the dialog's condition is not met.
        App.PlayerProfile.OnboardingData.WorldsPanelShown = true;

        var (hint, scroll, first, second) = Onboarding();

        Assert.True(scroll.enabled);
        Assert.False(hint.gameObject.activeSelf);
    }

    [Fact]
    public void Onboarding_StepsTappedBeforeTheirHighlightStarts_LeaveNoHighlightBehind()
    {
        StartMeta();
        StartApp();
        var (hint, scroll, first, second) = Onboarding();

        // Both taps come within the half second before a step's shake and glow start.
        Tap(first);
        Tap(second);
        EngineLoop.RunFrames(50, 0.02f);

        // The onboarding has ended, so the scroll rect is unblocked.
        Assert.True(scroll.enabled);
        // No objects are left parented under either button.
        Assert.Equal(0, first.transform.childCount + second.transform.childCount);
    }
}
