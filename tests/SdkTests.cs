/*
 * Drives the SDK layers the game relies on (remote config merging, analytics routing, local saves,
 * store purchases and audio mute) through the game's own calls. Each test starts from the
 * constructor's world reset with both audio channels unmuted, and Dispose switches the test
 * purchase outcome back off. Tests that need the meta services call Boot, which registers
 * currencies, leveling, HBI and AB group configs plus any extras before StartMeta builds the
 * ProjectContext. The remote config and Firebase tests set up only the piece they check. The
 * analytics test registers recording services after boot, so every routed event is captured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Core;
using Core.Application;
using FenteRa.Api;
using FenteRa.Leveling.Implementation.Configs;
using FenteRa.SaveSystem;
using FenteRa.Shop.Signals;
using Game.Shop.Config;
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsFirebase.Implementation;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.InitFirebase.API;
using SELNOMEX.Audio.API;
using SELNOMEX.Purchases.API.Data;
using SELNOMEX.Purchases.Implementation;
using SELNOMEX.RemoteConfigs.API;
using SELNOMEX.Save.API;
using SELNOMEX.Utils.Configs.API;
using Shared.CurrencyTranslation;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Zenject;
using static MetaScene;

/// <summary>
/// The SDK jobs: remote config, analytics routing, saving, buying and audio, through the game's
/// code as the boot scene joins it.
/// </summary>
public class SdkTests : IDisposable
{
    public SdkTests()
    {
        // xUnit builds a fresh instance for every test, so this runs before each one. The audio
        // test leaves Music muted, so both channels are unmuted here to keep that state from
        // carrying over.
        SdkTestHelpers.ResetWorld();
        HAudio.Sound.SetMute(false);
        HAudio.Music.SetMute(false);
    }

    /// <summary>
    /// Only Buy_SetToSucceedByTheTest turns purchases on; resetting the switch after every test
    /// keeps the other purchase test ending in a cancel.
    /// </summary>
    public void Dispose() => UnityPurchasing.SetPurchasesSucceedForTests(false);

    /// <summary>
    /// The boot scene: the configs registered, then the ProjectContext running MetaInstaller.
    /// </summary>
    private static DiContainer Boot(params AbstractConfig[] extraConfigs)
    {
        // Currencies come first, then the fixed configs, then the extras. The sku 'lane_shooter'
        // and group 'B' set here are the values the analytics test expects on each event as sku
        // and axgroup.
        HConfigs.AddConfigs(Currencies().Concat(new List<AbstractConfig>
        {
            Config<PlayerLevelingConfig>("{'experienceLevels':[{'level':1,'experience':0},{'level':2,'experience':100}]}"),
            Config<HBIAnalyticsConfig>("{'sku':'lane_shooter'}"),
            Config<ABGroupConfig>("{'group':'B'}"),
        }).Concat(extraConfigs).ToList());
        // The purchase tests resolve their SignalBus from the returned container.
        return StartMeta();
    }

    /// <summary>
    /// A shop with one pack of 500 coins sold for 1.99.
    /// </summary>
    private static DiContainer BootShop() => Boot(
        Config<CurrencyPackConfig>("{'products':[{'id':'coins_pack','currency':{'id':'coins','amount':500}}]}"),
        Config<PurchasesConfig>("{'products':[{'productId':'coins_pack','priceInCents':199}]}"));

    /// <summary>
    /// Reads 100 in the shop tests before any purchase, so a granted 500-coin pack makes it 600.
    /// </summary>
    private static int Coins => App.Economy.GetCurrency(CurrencyType.SoftCurrency).amount;

    /// <summary>
    /// Keeps plain and monetization events in one list, so Assert.Single checks that a service got
    /// exactly one event of either kind; Init and SetConsent do nothing.
    /// </summary>
    private class RecordingService : IAnalyticsService
    {
        public RecordingService(string name) => Name = name;
        public string Name { get; }
        public readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();
        public void Init() { }
        public void LogEvent(AnalyticsEvent analyticsEvent) => Events.Add(analyticsEvent);
        public void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent) => Events.Add(analyticsEvent);
        public void SetConsent(bool consentStatus) { }
    }

    [Fact]
    public void AnalyticsEvent_ReachesOnlyTheServicesItNames()
    {
        Boot();
        // One recorder per routing name, keyed by that name so the assertions can look each one
        // up.
        var services = new[] { "hbi", "firebase", "unity_analytics", "apps_flyer" }.ToDictionary(x => x, x => new RecordingService(x));
        foreach (var service in services.Values)
            HAnalytics.TryRegisterService(service);

        // The two calls should reach different sets of services: the attempt reaches hbi, firebase
        // and unity_analytics, and the AppsFlyer purchase reaches apps_flyer only. Assert.Single
        // on each recorder proves neither event leaked into the other set.
        Analytics.IapAttempt("coins_pack", 199, Analytics.PurchaseWindow.Shop);
        Analytics.AppsFlyerPurchase(199);

        foreach (var name in new[] { "hbi", "firebase", "unity_analytics" })
        {
            var attempt = Assert.Single(services[name].Events);
            Assert.Equal("attempt", attempt.EventName);
            // The value is expected boxed as a long (199L), while apps_flyer's cents is an int.
            // Object equality does not match a boxed int with a boxed long, so the stored type
            // matters as much as the number.
            Assert.Equal(new object[] { "iap_purchase", "coins_pack", "shop", 199L, "lane_shooter", "B" },
                new[] { "st1", "st2", "st3", "value", "sku", "axgroup" }.Select(x => attempt.EventData[x]));
        }
        var purchase = Assert.Single(services["apps_flyer"].Events);
        Assert.Equal("af_purchase", purchase.EventName);
        Assert.Equal(199, purchase.EventData["cents"]);
    }

    [Fact]
    public void FirebaseEvent_WithANullValue_IsSentWithoutIt()
    {
        // A fresh process: no Firebase check left from an earlier test's engine loop.
        typeof(HInitFirebase).GetField("initializer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        var firebase = new FirebaseAnalyticsService();
        firebase.Init();
        // One tick lets the Firebase start-up begun by Init finish before the event is logged.
        EngineLoop.Tick(0.1f);
        var output = new StringWriter();
        var console = Console.Out;
        // The service's log line is read from Console.Out; the finally block puts the real writer
        // back even if LogEvent throws.
        Console.SetOut(output);
        try { firebase.LogEvent(AnalyticsEvent.Create("attempt").ST1("iap_purchase").Parameter("st2", null)); }
        finally { Console.SetOut(console); }

        // The line must end right after st1, so the null st2 parameter has to be dropped rather
        // than printed; the collection value may be any word.
        Assert.Matches(@"\[firebase\] attempt collection=\w+ st1=iap_purchase\r?\n", output.ToString());
    }

    /// <summary>
    /// A remote config backend holding the given values.
    /// </summary>
    private class RemoteBackend : IRemoteConfigsService
    {
        public IReadOnlyDictionary<string, string> Values { get; set; }
        /// <summary>
        /// Calls back at once with success, so HRemoteConfigs.Init has applied the values before it
        /// returns.
        /// </summary>
        public void Fetch(Action<bool> onFetched) => onFetched(true);
    }

    [Fact]
    public void RemoteValue_OverwritesTheConfigWithItsIdInPlace()
    {
        var abGroup = Config<ABGroupConfig>("{'configId':'ab_group','group':'A'}");
        var hbi = Config<HBIAnalyticsConfig>("{'configId':'hbi','sku':'app'}");
        // Both configs carry ids, but only 'ab_group' has a remote value, so hbi is the control
        // that must stay untouched.
        SdkTestHelpers.StartConfigInitializer(abGroup, hbi);

        HRemoteConfigs.Init(new RemoteBackend
        {
            Values = new Dictionary<string, string> { ["ab_group"] = "{\"group\":\"B\"}" }
        });

        // The same instance is returned: the remote JSON is written into the registered config
        // rather than replacing it, and its id survives the overwrite.
        Assert.Same(abGroup, HConfigs.GetConfig<ABGroupConfig>());
        Assert.Equal("B", abGroup.Group);
        Assert.Equal("ab_group", abGroup.ConfigId);
        Assert.Equal("app", hbi.Sku);
    }

    /// <summary>
    /// Public fields plus [Serializable] are what JsonUtility needs, both for HSave and for the
    /// PlayerPrefs JSON written in the migration test.
    /// </summary>
    [Serializable]
    public class SaveSample
    {
        public int coins;
        public List<string> items = new List<string>();
    }

    [Fact]
    public void Save_RoundTripsThroughHSave()
    {
        SaveSystem.Save(new SaveSample { coins = 42, items = { "armor" } }, "sample");

        // The save lands in HSave's local store, and nothing is written under the same key in
        // PlayerPrefs.
        Assert.True(HSave.Local.HasKey("sample"));
        Assert.False(PlayerPrefs.HasKey("sample"));
        var loaded = SaveSystem.Load<SaveSample>("sample");
        Assert.Equal(42, loaded.coins);
        Assert.Equal(new[] { "armor" }, loaded.items);
    }

    [Fact]
    public void Load_MovesASaveLeftInPlayerPrefsIntoHSave()
    {
        // An old-style save written straight to PlayerPrefs as JSON.
        PlayerPrefs.SetString("sample", JsonUtility.ToJson(new SaveSample { coins = 7 }));

        Assert.Equal(7, SaveSystem.Load<SaveSample>("sample").coins);
        // Loading also migrates the save: the PlayerPrefs key is gone and HSave now holds it.
        Assert.False(PlayerPrefs.HasKey("sample"));
        Assert.True(HSave.Local.HasKey("sample"));
    }

    [Fact]
    public void Buy_AgainstTheStore_EndsCancelledAndGrantsNothing()
    {
        var container = BootShop();
        var failures = new List<OnPurchaseFailureSignal>();
        container.Resolve<SignalBus>().Subscribe<OnPurchaseFailureSignal>(failures.Add);

        // Without the test switch, the store ends the buy as cancelled by the user.
        MApi.Economy.BuyProduct("coins_pack");

        var failure = Assert.Single(failures);
        // The failure carries the product id and the 199-cent price from PurchasesConfig; coins
        // stay at 100 and the bought count at 0.
        Assert.Equal(("coins_pack", 199, PurchaseFailureType.UserCancelled),
            (failure.productInfo.ProductId, failure.productInfo.PriceInCents, failure.failureType));
        Assert.Equal(100, Coins);
        Assert.Equal(0, MApi.Economy.ProductBoughtCount("coins_pack"));
    }

    [Fact]
    public void Buy_SetToSucceedByTheTest_GrantsTheProductOnce()
    {
        var container = BootShop();
        var successes = new List<OnPurchaseSuccessSignal>();
        container.Resolve<SignalBus>().Subscribe<OnPurchaseSuccessSignal>(successes.Add);
        // Set after boot and cleared again in Dispose.
        UnityPurchasing.SetPurchasesSucceedForTests(true);

        MApi.Economy.BuyProduct("coins_pack");

        Assert.Equal(TransactionType.Buy, Assert.Single(successes).transactionType);
        // 100 starting coins plus the pack's 500; a count of 1 shows the grant ran once.
        Assert.Equal(600, Coins);
        Assert.Equal(1, MApi.Economy.ProductBoughtCount("coins_pack"));
    }

    [Fact]
    public void HAudio_Mute_ReachesSoundsPlayingAndToComeAndTheMusic()
    {
        // A 5-second clip, so the first sound is still playing when the mute changes.
        var clip = new AudioClip { length = 5f };
        var playing = HAudio.Sound.Play(clip);

        HAudio.Sound.SetMute(true);
        HAudio.Music.SetMute(true);
        var next = HAudio.Sound.Play(clip);
        var music = HAudio.Music.Play(clip);

        // Each Play hands out its own source, so the mute has to reach both an existing source and
        // a new one.
        Assert.NotSame(playing, next);
        Assert.True(playing.mute && next.mute && HAudio.Sound.IsMuted);
        Assert.True(music.mute && music.isPlaying && HAudio.Music.IsMuted);

        // Unmuting sounds leaves music muted, because the two channels keep separate mute state.
        HAudio.Sound.SetMute(false);
        Assert.False(playing.mute || next.mute);
        Assert.True(music.mute);
    }
}
