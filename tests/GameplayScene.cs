/*
 * Builds a fresh gameplay run for each test. It points GAME_DATA_DIR at a new temp folder, clears
 * static state and registers the meta configs in HConfigs. It then starts the meta layer and the
 * App object, makes inactive prefabs, and builds an inactive scene root whose private references
 * are filled by reflection before the root is switched on. Tick and TickUntil drive EngineLoop a
 * fixed step at a time, so time-based checks in the tests count frames. The static helpers
 * (Prefab, MakeConfig, Shot, Gun, Config, Set) are shared with GameplayTests, which places its own
 * objects because the spawn strategy is switched off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Core;
using Core.Application;
using Core.Sound;
using FenteRa.Currencies;
using FenteRa.Gameplay;
using FenteRa.Leveling.Implementation.Configs;
using Game.Agents;
using Game.Agents.Player;
using Game.Boosts;
using Game.Camera.Config;
using Game.Camera.Implementation;
using Game.Configs;
using Game.Core;
using Game.Core.Managers;
using Game.Distance;
using Game.Effects;
using Game.Environment;
using Game.Environment.GunManagement;
using Game.Environment.ShootingManagement;
using Game.Input.Implementation;
using Game.Items.Api;
using Game.Items.Upgrades;
using Game.Leveling.Config;
using Game.Movement.Implementation;
using Game.Obstacles;
using Game.Pickups;
using Game.ObjectManagement.Implementation.Spawning;
using Game.Score.Config;
using Game.Shooting.Config;
using Game.Shooting.Projectile;
using Game.SlowTime;
using Game.SlowTime.Config;
using Game.SpawnManagement;
using Game.TimeCounting.Implementation;
using Game.Track;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.Utils.Configs.API;
using Game.UI.Configs;
using Game.Worlds;
using Shared.CurrencyTranslation;
using Shared.Energy;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A run as the game joins it. First what the boot scene leaves behind: the configs in HConfigs,
/// a ProjectContext running MetaInstaller and App with its SoundController. Then the gameplay
/// scene: GameplayCore with its services and configs, and GameMaster, all loaded at once (every
/// Awake, then Start on the first frame). Prefabs are inactive objects the pool copies.
/// Dispose empties the engine, the config registry and App's caches, and deletes the save folder.
/// </summary>
public sealed class GameplayScene : IDisposable
{
    /// <summary>
    /// The fixed step every Tick hands to EngineLoop.RunFrames: Tick(60) runs 60 frames of 1/60 s,
    /// one second's worth.
    /// </summary>
    public const float Frame = 1f / 60f;
    /// <summary>
    /// Duration given to the Nitro boost in MetaConfigs; every other boost gets 5 s. The short
    /// value keeps the intro, and with it PlayPastIntro, brief.
    /// </summary>
    public const float NitroTime = 0.5f;
    /// <summary>
    /// Used as effectiveRange for every gun made by Gun.
    /// </summary>
    public const int GunRange = 100;
    /// <summary>
    /// Written into PlayerConfig.health; the tests compare the player's current health against it
    /// to detect damage.
    /// </summary>
    public const float PlayerHealth = 100f;

    /// <summary>
    /// A new GUID (format "N", no hyphens) per instance, so no two runs share a save folder;
    /// Dispose deletes it.
    /// </summary>
    private readonly string dataDir = Path.Combine(Path.GetTempPath(), "gameplay-tests-" + Guid.NewGuid().ToString("N"));
    private readonly GameObject scene;

    public readonly GameConfig GameConfig;
    public readonly AgentConfig PlayerConfig;
    public readonly ProjectileConfig PlayerShot;
    /// <summary>
    /// All four stay inactive prefabs; the tests hand them to MakeConfig and the spawner copies
    /// them onto the track.
    /// </summary>
    public readonly GameObject EnemyPrefab, ShootingEnemyPrefab, ObstaclePrefab, PickupPrefab;
    public readonly WorldsConfig Worlds;
    /// <summary>
    /// Filled in MetaConfigs, one entry per BoostType, so a test can change a boost's level item
    /// (such as Nitro's duration) after set-up.
    /// </summary>
    public readonly Dictionary<BoostType, BoostUpgradeConfig> BoostUpgrades = new Dictionary<BoostType, BoostUpgradeConfig>();

    public GameplayScene()
    {
        // Set before ResetStatics and before anything starts, so this run's save data goes to its
        // own folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        MetaScene.ResetStatics();

        // Made before MetaConfigs, whose main gun item takes this projectile as its shot.
        PlayerShot = Shot(20f);
        GameConfig = Config<GameConfig>("{'playerPosition':{'x':0,'y':-3,'z':0}}");
        // Constant curves over 0 to 100: speed 5 and damage 10. The 10 is the damage of one enemy
        // shot and the base of the Damage boost test's 10 × 1.5.
        Set(GameConfig, "speedScale", AnimationCurve.Constant(0f, 100f, 5f));
        Set(GameConfig, "damageScale", AnimationCurve.Constant(0f, 100f, 10f));

        // Shared by the registered config list and the App's WorldsController.
        Worlds = Config<WorldsConfig>("{'upgradeID':'worlds'}");
        Worlds.Add(new WorldItem { FinishPoints = 100000 });
        // Configs go into HConfigs first, because MetaInstaller and App read them when they start
        // in the next two calls.
        MetaConfigs();
        MetaScene.StartMeta();
        BuildApp();

        // The player is a 0.5 box with its initializer, weapons system and agent; Mount gives it
        // the main gun point.
        var playerPrefab = Prefab("Player", 0.5f, typeof(PlayerInitializer), typeof(PlayerWeaponsSystem), typeof(PlayerAgent));
        Mount(playerPrefab, GunPointType.Main);
        // No movement type and speed 0.
        PlayerConfig = MakeConfig<AgentConfig>(playerPrefab, null, 0f);
        PlayerConfig.health = PlayerHealth;

        EnemyPrefab = Prefab("Enemy", 0.5f, typeof(AiAgent));
        ShootingEnemyPrefab = Prefab("ShootingEnemy", 0.5f, typeof(ShootingAgent));
        // The shooting enemy's gun point hangs under a Weapons child that carries
        // EnemyAgentWeaponSystem, not under the root itself.
        var weapons = new GameObject("Weapons", typeof(EnemyAgentWeaponSystem));
        weapons.transform.SetParent(ShootingEnemyPrefab.transform);
        Mount(weapons, GunPointType.Main);
        ObstaclePrefab = Prefab("Obstacle", 0.5f, typeof(ObstacleBase));
        PickupPrefab = Prefab("Pickup", 0.3f, typeof(Pickup));

        // BuildScene returns the root still inactive; switching it on runs every Awake with all
        // references already set.
        scene = BuildScene();
        scene.SetActive(true);
    }

    public void Dispose()
    {
        // Statics are cleared before the folder is removed. The Exists check covers a run that
        // never wrote anything.
        MetaScene.ResetStatics();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }

    public static void Tick(int frames = 1) => EngineLoop.RunFrames(frames, Frame);

    /// <summary>
    /// Ticks until the condition holds, failing after ten seconds of frames.
    /// </summary>
    public static void TickUntil(Func<bool> condition)
    {
        // The condition is tested before each frame, so one that already holds costs no frame; 600
        // frames of 1/60 s is the ten-second limit.
        for (int i = 0; i < 600 && !condition(); i++) Tick();
        // Checked once more after the loop, so a condition met on the 600th frame still passes.
        if (!condition()) throw new TimeoutException("condition not reached");
    }

    /// <summary>
    /// From the scene's load through the intro's Nitro into Playing.
    /// </summary>
    public void PlayPastIntro()
    {
        // The first frame runs the scene's Start and puts the run in Intro with Nitro active, as
        // RunStarts_PassesIntoPlaying checks.
        Tick();
        TickUntil(() => GameplayCore.GameStateController.State == GameState.Playing);
    }

    /// <summary>
    /// Null once the player has died; Obstacle_KillsPlayer asserts this.
    /// </summary>
    public static PlayerAgent Player => GameplayCore.ObjectManager.PlayerAgent;

    public static T Set<T>(T target, string field, object value) => MetaScene.Set(target, field, value);

    public static T Config<T>(string json) where T : ScriptableObject => MetaScene.Config<T>(json);

    public static T MakeConfig<T>(GameObject prefab, Type movement, float speed) where T : TrackObjectConfig
    {
        // Each call makes a fresh config with its own empty LootTable and a MovementData built
        // from the given type and start speed.
        var config = ScriptableObject.CreateInstance<T>();
        config.prefab = prefab;
        config.lootTable = new LootTable();
        config.movementData = new MovementData { movementType = movement, startSpeed = speed };
        // Agent configs also get an empty ExplosionData; explosion tests replace it with a range
        // and damage.
        if (config is AgentConfig agent) agent.explostionData = new ExplosionData();
        return config;
    }

    /// <summary>
    /// An inactive object with a box body, as a prefab asset is never in the scene itself.
    /// </summary>
    public static GameObject Prefab(string name, float size, params Type[] components)
    {
        var go = new GameObject(name);
        // Inactive before any component is added, so none of them wakes on the prefab itself.
        go.SetActive(false);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        // A square collider of the given side; size 0 is used for the view-only prefabs (ShipView,
        // FloatingText).
        go.AddComponent<BoxCollider2D>().size = Vector2.one * size;
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    private static void Mount(GameObject ship, GunPointType type)
    {
        // A GunPoint child whose origin is its own transform, with an empty muzzleOrigins array.
        var mount = new GameObject("GunPoint", typeof(GunPoint));
        mount.transform.SetParent(ship.transform);
        var point = mount.GetComponent<GunPoint>();
        Set(point, "type", type);
        Set(point, "origin", mount.transform);
        Set(point, "muzzleOrigins", new Transform[0]);
    }

    /// <summary>
    /// Each call makes a new 0.2 projectile prefab with physics movement at the given start speed;
    /// the tests use speed 0 for shots they place by hand.
    /// </summary>
    public static ProjectileConfig Shot(float speed) =>
        MakeConfig<ProjectileConfig>(Prefab("Shot", 0.2f, typeof(SimpleProjectile)), typeof(PhysicsMovement), speed);

    /// <summary>
    /// One projectile per shot (count 1) at GunRange; fireRate is passed through unchanged.
    /// </summary>
    public static GunData Gun(ProjectileConfig shot, float fireRate) =>
        new GunData { projectileConfig = shot, effectiveRange = GunRange, fireRate = fireRate, count = 1 };

    /// <summary>
    /// The meta configs a run reads, registered as ConfigInitializer registers its MasterConfig:
    /// the tier (ship view, main gun, locked side guns, armour), the boosts and the game curves,
    /// plus what MetaInstaller and App need to start.
    /// </summary>
    private void MetaConfigs()
    {
        var mainGun = Config<MainWeaponUpgradeConfig>("{'upgradeID':'main_gun'}");
        var mainItem = new MainWeaponItem();
        // The main gun fires PlayerShot with fireRate 0.1.
        Set(mainItem, "mainGunData", Gun(PlayerShot, 0.1f));
        mainGun.Add(mainItem);
        // The side gun starts locked.
        var sideGun = Config<SideWeaponUpgradeConfig>("{'upgradeID':'side_gun','startsUnlocked':false}");
        sideGun.Add(new SideWeaponItem());
        var armor = Config<ArmorUpgradeConfig>("{'upgradeID':'armor'}");
        armor.Add(new ArmorItem());

        var tier = Config<TierUpgradeConfig>("{'upgradeID':'tier_1'}");
        tier.Add(new TierItem
        {
            prefab = Prefab("ShipView", 0f, typeof(PlayerViewInitializer)),
            damageItem = mainGun, sideDamageItem = sideGun, armorItem = armor,
            softCurrencyMultiplier = 1.5f,
        });
        var tiers = ScriptableObject.CreateInstance<TierListConfig>();
        tiers.tiers.Add(tier);

        var boosts = ScriptableObject.CreateInstance<BoostsConfig>();
        // BoostsConfig's list is private, so it is read by reflection and filled in place.
        var boostList = (List<BoostUpgradeConfig>)typeof(BoostsConfig).GetField("boosts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(boosts);
        foreach (BoostType type in Enum.GetValues(typeof(BoostType)))
        {
            // customUpgradeID is the boost type's integer value, which gives each boost its own
            // id.
            var boost = Config<BoostUpgradeConfig>($"{{'customUpgradeID':{(int)type}}}");
            var item = new BoostItem();
            // Worked values: Nitro lasts 0.5 s and every other boost 5 s. Health's value is 2 and
            // all others 1.5, so a 20-point enemy under the Score boost gives 30.
            item.SetDuration(type == BoostType.Nitro ? NitroTime : 5f);
            item.SetValue(type == BoostType.Health ? 2f : 1.5f);
            boost.Add(item);
            boostList.Add(boost);
            BoostUpgrades[type] = boost;
        }

        var configs = new List<AbstractConfig>
        {
            Config<CurrencyConfig>("{'currencyTemplates':[{'id':'coins','amount':0},{'id':'gems','amount':0},{'id':'fuel','amount':5}]}"),
            Config<CurrencyTranslationConfig>("{'currencies':[{'type':0,'id':'coins'},{'type':1,'id':'gems'},{'type':2,'id':'fuel'}]}"),
            Config<ContinueConfig>("{'continueData':{'continueCurrencyId':'gems','continueCostList':[1]}}"),
            Config<EnergyConfig>("{'defaultRenewableEnergyLimit':5,'timeInSecondsToRenewEnergyPoint':600,'energyPerRenew':1,'energyPerGame':1," +
                                 "'energyCurrency':{'id':'fuel','amount':0}}"),
            Config<PlayerLevelingConfig>("{'experienceLevels':[{'level':1,'experience':0},{'level':2,'experience':100}]}"),
            ScriptableObject.CreateInstance<AdsShowingConfig>(),
            ScriptableObject.CreateInstance<HBIAnalyticsConfig>(),
            ScriptableObject.CreateInstance<ABGroupConfig>(),
            GameConfig, tiers, boosts, Worlds, mainGun, sideGun, armor, tier,
        };
        // Each boost config is also registered on its own, besides sitting in the BoostsConfig
        // list.
        configs.AddRange(BoostUpgrades.Values);
        HConfigs.AddConfigs(configs);
    }

    private void BuildApp()
    {
        var app = new GameObject("App");
        // Kept inactive until the WorldsController and App references are set, so App's Awake sees
        // them.
        app.SetActive(false);
        new GameObject("Sound", typeof(SoundController)).transform.SetParent(app.transform);
        var worlds = new GameObject("Worlds", typeof(WorldsController));
        worlds.transform.SetParent(app.transform);
        Set(worlds.GetComponent<WorldsController>(), "config", Worlds);
        Set(app.AddComponent<App>(), "worldsController", worlds.GetComponent<WorldsController>());
        app.SetActive(true);
    }

    /// <summary>
    /// The gameplay scene, inactive until every reference is set. SpawnStrategy is there but
    /// switched off, so only what a test spawns is on the track.
    /// </summary>
    private GameObject BuildScene()
    {
        var root = new GameObject("GameplayScene");
        root.SetActive(false);
        // Puts each component on its own child of the inactive root, so its Awake waits for the
        // root to be switched on.
        T Add<T>(string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(root.transform);
            return go.AddComponent<T>();
        }

        var camera = Add<UnityEngine.Camera>("Camera");
        var cameraComponent = camera.gameObject.AddComponent<CameraComponent>();
        Set(cameraComponent, "config", ScriptableObject.CreateInstance<CameraConfig>());
        Set(cameraComponent, "targetCamera", camera);
        var track = Add<TrackBehaviour>("Track");
        Set(track, "config", ScriptableObject.CreateInstance<TrackConfig>());
        var effects = Add<EffectsController>("Effects");
        var floatingText = Prefab("FloatingText", 0f, typeof(FloatingText));
        // The floating text's textField is a TextMeshPro on the same prefab;
        // EnemyDeath_ShowsItsEffectAndPoints reads this text.
        Set(floatingText.GetComponent<FloatingText>(), "textField", floatingText.AddComponent<TMPro.TextMeshPro>());
        Set(effects, "floatingTextPrefab", floatingText);
        var timeController = Add<TimeController>("TimeController");
        Set(timeController, "config", ScriptableObject.CreateInstance<SlowTimeConfig>());
        var timers = Add<BoostsTimerManager>("BoostTimers");
        // No categories by default; DamageBoostTimers in GameplayTests swaps this config before
        // the run starts.
        Set(timers, "config", Config<BoostsUIConfig>("{'categoriesData':[]}"));
        Add<SpawnStrategy>("SpawnStrategy").enabled = false;

        var core = Add<GameplayCore>("GameplayCore");
        Set(core, "cameraController", cameraComponent);
        Set(core, "cameraShake", camera.gameObject.AddComponent<CameraShake>());
        Set(core, "trackBehaviour", track);
        Set(core, "objectManager", core.gameObject.AddComponent<ObjectManager>());
        Set(core, "collisionManager", core.gameObject.AddComponent<CollisionManager>());
        Set(core, "spawner", core.gameObject.AddComponent<BasicSpawner>());
        Set(core, "effectsController", effects);
        Set(core, "timeCounter", core.gameObject.AddComponent<TimeCounter>());
        Set(core, "playerInputController", core.gameObject.AddComponent<PlayerInputController>());
        Set(core, "boostManager", core.gameObject.AddComponent<BoostManager>());
        // The includeInactive flag finds the SpawnStrategy while the root is still inactive.
        Set(core, "spawnStrategy", root.GetComponentInChildren<SpawnStrategy>(true));
        Set(core, "distanceCounter", core.gameObject.AddComponent<DistanceCounter>());
        Set(core, "timeController", timeController);
        Set(core, "playerConfig", PlayerConfig);
        Set(core, "scoreConfig", ScriptableObject.CreateInstance<ScoreConfig>());
        Set(core, "gameConfig", GameConfig);
        Set(core, "expConfig", ScriptableObject.CreateInstance<ExperienceConfig>());
        Set(core, "timersManager", timers);

        // Added last, after GameplayCore is fully wired.
        Add<GameMaster>("GameMaster");
        return root;
    }
}
