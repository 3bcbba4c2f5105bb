/*
 * Builds the gameplay scene for each test in the constructor, then lets each fact change the
 * shared spawn set, track config, boss spawn config and world items before it starts play and
 * ticks frames until a condition holds. The constructor adds a second world, registers the
 * companion config with one owned card, starts a project context with MetaInstaller, and sets
 * fields on the core, the effects controller and the spawn strategy by name through
 * GameplayScene.Set. The facts check lane positions, game state changes, label text and sprites.
 * Dispose hands cleanup to the scene, and xUnit creates a new instance for each fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Application;
using FenteRa.Api;
using FenteRa.Installers;
using Game.Agents;
using Game.Animations;
using Game.Boosts;
using Game.Companions.Config;
using Game.Configs;
using Game.Core;
using Game.Core.Managers;
using Game.Effects;
using Game.Environment;
using Game.Environment.ShootingManagement;
using Game.Movement;
using Game.Movement.Implementation;
using Game.Obstacles;
using Game.Obstacles.Indicators;
using Game.Pickups;
using Game.SpawnManagement;
using Game.SpawnManagement.Sequences;
using Game.Track;
using Game.UI.Common;
using Game.UI.Widgets;
using Game.UI.Widgets.SpecialEnemyWidget;
using Game.Worlds;
using Game.Worlds.Portals;
using SELNOMEX.Utils.Configs.API;
using Shared.WindowSystem;
using Shared.WindowSystem.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Spawning, level sets, the boss and the end of a world, and companions, through the gameplay
/// scene with what they add to it: a second world with level sets for both, one companion card
/// owned (its config registered and meta restarted, as the MasterConfig holds it), and the scene's
/// level set controller, companion manager, info label and game UI.
/// </summary>
public class WorldsTests : IDisposable
{
    /// <summary>
    /// The companion item's upgradeID, the companion agent's configId and the owned upgrade amount
    /// all use this id, so they must stay the same value.
    /// </summary>
    private const string CompanionId = "companion_1";
    /// <summary>
    /// Default spawn height on the track; the first fact moves it to 50.
    /// </summary>
    private const float SpawnY = 5f;

    private readonly GameplayScene scene = new GameplayScene();
    private readonly WorldItem first, second;
    private readonly SimpleSpawnSet spawnSet = ScriptableObject.CreateInstance<SimpleSpawnSet>();
    private readonly TrackConfig track = ScriptableObject.CreateInstance<TrackConfig>();
    private readonly BossSpawnConfig bossSpawn = ScriptableObject.CreateInstance<BossSpawnConfig>();
    /// <summary>
    /// Becomes the TextInfoController's label; the sequence fact reads its text to see the
    /// sequence's info type.
    /// </summary>
    private readonly TMPro.TextMeshProUGUI infoLabel = new GameObject("InfoLabel").AddComponent<TMPro.TextMeshProUGUI>();

    public WorldsTests()
    {
        first = scene.Worlds.GetItem(0);
        // A finish score of 1000 keeps the portal and boss out of reach unless a fact lowers it.
        first.FinishPoints = 1000;
        first.Portals = Portals();
        // The second world lets the boss fact see CurrentWorld move on once the first world's boss
        // dies.
        second = new WorldItem { FinishPoints = 2000, Portals = Portals() };
        scene.Worlds.Add(second);
        var companion = GameplayScene.Config<CompanionItemConfig>($"{{'upgradeID':'{CompanionId}'}}");
        companion.Add(new FenteRa.Upgrades.Api.Item());
        HConfigs.AddConfigs(new List<AbstractConfig> { companion });
        var context = new GameObject("ProjectContext");
        // The context stays inactive while ProjectContext and its installer list are set, so the
        // context only starts once MetaInstaller is in its Installers.
        context.SetActive(false);
        context.AddComponent<Zenject.ProjectContext>().Installers = new Zenject.MonoInstaller[] { context.AddComponent<MetaInstaller>() };
        context.SetActive(true);
        // Gives the player one of the companion card, as the summary's "one companion card owned"
        // needs.
        MApi.Upgrades.AddAmount(CompanionId, 1);

        var core = GameplayCore.Instance;
        GameplayScene.Set(core, "levelSetController", new GameObject("LevelSets").AddComponent<LevelColorSetController>());
        GameplayScene.Set(core, "gameUIPanelManager", new GameObject("GameUI").AddComponent<PanelManager>());
        var companions = new GameObject("Companions");
        // Inactive for the same reason as the project context: the manager's agent list and places
        // are set before the object becomes active.
        companions.SetActive(false);
        var manager = companions.AddComponent<CompanionGameplayManager>();
        var companionAgent = GameplayScene.Config<AgentConfig>($"{{'configId':'{CompanionId}'}}");
        companionAgent.prefab = GameplayScene.Prefab("Companion", 0.5f, typeof(AiAgent));
        companionAgent.lootTable = new LootTable();
        companionAgent.movementData = new MovementData { movementType = typeof(StaticMovement) };
        companionAgent.health = 10f;
        GameplayScene.Set(manager, "companionAgents", new List<AgentConfig> { companionAgent });
        // A single place offset by 1.5 on x; the companion fact expects the companion at the
        // player's position plus this vector.
        GameplayScene.Set(manager, "places", new[] { new Vector3(1.5f, 0f, 0f) });
        companions.SetActive(true);
        GameplayScene.Set(core, "companionGameplayManager", manager);

        var effects = GameplayCore.EffectsController;
        var animation = new GameObject("SpriteAnimation", typeof(SpriteRenderer), typeof(ManualSpriteAnimation));
        // The animation prefab is kept inactive, so only copies made from it are live and
        // Active<T> does not find the prefab itself.
        animation.SetActive(false);
        GameplayScene.Set(effects, "spriteAnimationPrefab", animation);
        var textInfos = new GameObject("TextInfos").AddComponent<TextInfoController>();
        GameplayScene.Set(textInfos, "label", infoLabel);
        // Two colour entries, both white, for the info controller's types.
        GameplayScene.Set(textInfos, "typeColors", new[] { Color.white, Color.white });
        GameplayScene.Set(effects, "textInfos", textInfos);

        track.spawnPosition = new Vector2(0f, SpawnY);
        // The curve returns 1 for every distance from 0 to 1000, so spawning follows the same
        // value over the whole run.
        spawnSet.spawnDistanceCurve = AnimationCurve.Constant(0f, 1000f, 1f);
        // An empty sequence config; only the sequence fact sets its chance and adds an item.
        spawnSet.sequences = new SequenceConfig();
        // The ending portal the boss fact expects ObjectManager.EndingPortal to hold once the
        // state reaches Finished.
        spawnSet.endingPortal = GameplayScene.MakeConfig<PortalConfig>(GameplayScene.Prefab("EndingPortal", 0.5f, typeof(EndingPortal)), null, 0f);
        bossSpawn.spawnDistance = 5f;
        var strategy = GameplayCore.SpawnStrategy;
        GameplayScene.Set(strategy, "spawnSet", spawnSet);
        GameplayScene.Set(strategy, "bossSpawnConfig", bossSpawn);
        GameplayScene.Set(strategy, "trackConfig", track);
        // The strategy is enabled only after its spawn set, boss spawn config and track config are
        // in place.
        strategy.enabled = true;
    }

    public void Dispose() => scene.Dispose();

    /// <summary>
    /// Each world gets its own PortalsConfig with one entry: an obstacle graphic and no portal
    /// config. The portal fact adds a second entry to the first world's list.
    /// </summary>
    private static PortalsConfig Portals()
    {
        var portals = ScriptableObject.CreateInstance<PortalsConfig>();
        GameplayScene.Set(portals, "portals", new List<PortalData> { new PortalData { obstacleGraphic = new Sprite() } });
        return portals;
    }

    /// <summary>
    /// Passing false leaves out inactive objects, so inactive prefabs and disabled instances are
    /// not counted.
    /// </summary>
    private static T[] Active<T>() where T : Component => Object.FindObjectsOfType<T>(false);

    /// <summary>
    /// The x the track gives a lane; position checks compare against it to three decimal places.
    /// </summary>
    private static float LaneX(int lane) => GameplayCore.Track.GetLanePosition(lane);

    private ObstacleConfig Obstacle(WarningIndicator warning = null)
    {
        var config = GameplayScene.MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f);
        // The list holds whatever indicator is passed in, including the default null.
        config.warningIndicators = new List<WarningIndicator> { warning };
        return config;
    }

    private AgentConfig Enemy()
    {
        var config = GameplayScene.MakeConfig<AgentConfig>(scene.EnemyPrefab, typeof(StaticMovement), 0f);
        config.health = 10f;
        return config;
    }

    /// <summary>
    /// A boss named "Warden" with 10 health, a child holding an EnemyAgentWeaponSystem, no shooting
    /// data, and a one-sprite animation at 10 FPS.
    /// </summary>
    private BossConfig Boss()
    {
        var prefab = GameplayScene.Prefab("Boss", 0.5f, typeof(BossAgent));
        new GameObject("Weapons", typeof(EnemyAgentWeaponSystem)).transform.SetParent(prefab.transform);
        var boss = GameplayScene.MakeConfig<BossConfig>(prefab, null, 0f);
        boss.agentName = "Warden";
        boss.health = 10f;
        boss.shootingData = new AIShootingData[0];
        boss.animation = ScriptableObject.CreateInstance<AnimationData>();
        boss.animation.sprites.Add(new Sprite());
        boss.animation.FPS = 10f;
        return boss;
    }

    [Fact]
    public void SpawningOverDistance_BringsConfiguredEnemiesAndObstaclesInLanes_WithWarnings()
    {
        // Far above the screen, so nothing reaches the player while the test waits.
        track.spawnPosition = new Vector2(0f, 50f);
        // The warning prefab stays inactive, so only indicators spawned with obstacles count as
        // active. Its config places them at y 4.
        var warningPrefab = new GameObject("Warning", typeof(WarningIndicator));
        warningPrefab.SetActive(false);
        var warningConfig = ScriptableObject.CreateInstance<WarningIndicatorConfig>();
        warningConfig.yPosition = 4f;
        GameplayScene.Set(warningPrefab.GetComponent<WarningIndicator>(), "config", warningConfig);
        var enemy = Enemy();
        enemy.spawnWeight = 1f;
        var obstacle = Obstacle(warningPrefab.GetComponent<WarningIndicator>());
        obstacle.spawnWeight = 1f;
        // Heavier than both, but not allowed before its score.
        var late = GameplayScene.MakeConfig<PickupConfig>(scene.PickupPrefab, typeof(PhysicsMovement), 0f);
        late.spawnWeight = 100f;
        late.minSpawnScore = 1000;
        spawnSet.objects = new List<TrackObjectConfig> { enemy, obstacle, late };

        scene.PlayPastIntro();
        // Ticks frames until at least one enemy and one obstacle are active at the same time.
        GameplayScene.TickUntil(() => Active<AiAgent>().Any() && Active<ObstacleBase>().Any());

        Assert.All(Active<TrackObject>().Where(o => o is AiAgent || o is ObstacleBase),
            o => Assert.Equal(LaneX(o.LaneId), o.transform.position.x, 3));
        var warned = Active<ObstacleBase>().First();
        // The warning matches the first active obstacle by x only; its y comes from the config.
        Assert.Contains(Active<WarningIndicator>(), w => Mathf.Approximately(w.transform.position.x, warned.transform.position.x));
        Assert.Equal(0, GameplayCore.ObjectManager.GetPickupsCount);
    }

    [Fact]
    public void Sequence_SpawnsItsStepsByDistance_AndShowsItsLabel()
    {
        // A chance of 1 makes the strategy pick the sequence. Its steps are an obstacle in lane 0
        // at distance 0 and an enemy in lane 4 at distance 2.
        spawnSet.sequences.chance = 1f;
        spawnSet.sequences.items.Add(new Sequence
        {
            hasInfoLabel = true,
            infoType = "ambush",
            steps =
            {
                new Sequence.Step { config = Obstacle(), lane = 0, distance = 0f },
                new Sequence.Step { config = Enemy(), lane = 4, distance = 2f },
            },
        });

        scene.PlayPastIntro();
        GameplayScene.TickUntil(() => Active<ObstacleBase>().Any());
        // The session distance when the obstacle first shows is the reference for the enemy step.
        var obstacleDistance = GameplayCore.Session.Distance;

        Assert.Equal("ambush", infoLabel.text);
        Assert.Equal(LaneX(0), Active<ObstacleBase>().Single().transform.position.x, 3);
        // At that point the enemy step, 2 further on, has not spawned yet.
        Assert.Empty(Active<AiAgent>());

        GameplayScene.TickUntil(() => Active<AiAgent>().Any());
        // The step comes 2 after the sequence starts, a frame before the first step shows.
        Assert.True(GameplayCore.Session.Distance - obstacleDistance > 1.8f);
        Assert.Equal(LaneX(4), Active<AiAgent>().Single().transform.position.x, 3);
    }

    [Fact]
    public void PortalAtItsScore_CrossedByPlayer_ChangesTheLevelSet()
    {
        // A finish score of 20 brings the portal into reach quickly.
        first.FinishPoints = 20;
        var nextSet = new PortalData
        {
            portal = GameplayScene.MakeConfig<PortalConfig>(GameplayScene.Prefab("Portal", 0.5f, typeof(Portal)), null, 0f),
            obstacleGraphic = new Sprite(),
        };
        // Keeps the first entry from Portals() and adds a second entry with a real portal config,
        // so the portal can lead to that set.
        GameplayScene.Set(first.Portals, "portals", new List<PortalData> { first.Portals.GetPortalData(0), nextSet });
        // Created before play, so it shows whether set changers take the current set's graphic
        // when play starts.
        var setChanger = new GameObject("Obstacle", typeof(SpriteRenderer), typeof(ObstacleSetChanger));

        scene.PlayPastIntro();
        Assert.Same(first.Portals.GetPortalData(0).obstacleGraphic, setChanger.GetComponent<SpriteRenderer>().sprite);

        // Two sets over 20 points: the portal comes at 10.
        GameplayScene.TickUntil(() => GameplayCore.ObjectManager.Portal != null);
        Assert.True(GameplayCore.ScoreManager.TotalScore >= 10);
        // The portal is expected centred on lane 2.
        Assert.Equal(LaneX(2), GameplayCore.ObjectManager.Portal.transform.position.x, 3);

        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Portal);
        // The set change is checked only after the state has gone to Portal and back to Playing.
        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Playing);

        Assert.Same(nextSet, GameplayCore.LevelColorSetController.CurrentPortalData);
        Assert.Same(nextSet.obstacleGraphic, setChanger.GetComponent<SpriteRenderer>().sprite);
        // A changer created after the switch also takes the new set's graphic.
        var later = new GameObject("LaterObstacle", typeof(SpriteRenderer), typeof(ObstacleSetChanger));
        Assert.Same(nextSet.obstacleGraphic, later.GetComponent<SpriteRenderer>().sprite);
        Assert.True(GameplayCore.SpawnStrategy.IsSpawningEnabled);
        // With the second and last entry now current, the controller reports that no further
        // change is possible.
        Assert.False(GameplayCore.LevelColorSetController.CanChangeSet);
    }

    /// <summary>
    /// The boss HUD as the game UI holds it: a view with the health bar, the name and the score
    /// still needed to reach the boss.
    /// </summary>
    private static (GameObject hud, Image bar, TMPro.TextMeshProUGUI name, TMPro.TextMeshProUGUI scoreLeft) BossHud()
    {
        var hud = new GameObject("BossHud", typeof(GameObjectView));
        // Inactive until every widget field is set, then activated before returning.
        hud.SetActive(false);
        var widget = hud.AddComponent<BossHudWidget>();
        var bar = new GameObject("HealthBar", typeof(Image)).AddComponent<ProgressBar>();
        // The bar hangs under a frame object; the boss fact checks that the frame is active while
        // the boss is alive.
        bar.transform.SetParent(new GameObject("HealthBarFrame").transform);
        GameplayScene.Set(bar, "ValuedImage", bar.GetComponent<Image>());
        GameplayScene.Set(bar, "colorGradient", new Gradient());
        var name = new GameObject("Name").AddComponent<TMPro.TextMeshProUGUI>();
        var scoreLeft = new GameObject("ScoreLeft").AddComponent<TMPro.TextMeshProUGUI>();
        GameplayScene.Set(widget, "healthBar", bar);
        GameplayScene.Set(widget, "name", name);
        GameplayScene.Set(widget, "scoreLabel", scoreLeft.gameObject.AddComponent<FormattedText>());
        // The dialog text is wired up but not returned, since no fact reads it.
        GameplayScene.Set(widget, "dialogText", new GameObject("Dialog", typeof(TMPro.TextMeshProUGUI)).AddComponent<FormattedText>());
        GameplayScene.Set(widget, "view", hud.GetComponent<GameObjectView>());
        hud.SetActive(true);
        return (hud, bar.GetComponent<Image>(), name, scoreLeft);
    }

    [Fact]
    public void BossAtFinishPoints_ArrivesWithItsHud_ItsDeathEndsTheWorld_AndTheNextWorldIsUnlocked()
    {
        first.FinishPoints = 10;
        first.Boss = Boss();
        // While the boss is alive, it spawns this obstacle every 0.5.
        first.Boss.obstacleSpawns = new[] { new ObstacleSpawnData { obstacle = Obstacle(), interval = 0.5f } };
        var (hud, bar, name, scoreLeft) = BossHud();

        scene.PlayPastIntro();
        Assert.False(name.gameObject.activeSelf);
        // Before the boss comes, the score label shows what is left to reach 10; for example, a
        // score of 3 shows "7".
        Assert.Equal((10 - GameplayCore.ScoreManager.TotalScore).ToString(), scoreLeft.text);
        GameplayScene.TickUntil(() => GameplayCore.ObjectManager.Boss != null);

        Assert.True(name.gameObject.activeSelf);
        Assert.Equal("Warden", name.text);
        Assert.True(bar.transform.parent.gameObject.activeSelf);
        Assert.True(GameplayCore.SpawnStrategy.IsBossSpawn);
        Assert.True(GameplayCore.ScoreManager.TotalScore >= 10);
        // The level index stays 0 while the boss lives; the world only moves on at its death.
        Assert.Equal(0, App.Worlds.CurrentLevel);
        // The boss keeps sending its obstacles down the lanes.
        Assert.Empty(Active<ObstacleBase>());
        GameplayScene.TickUntil(() => Active<ObstacleBase>().Any());
        Assert.Equal(LaneX(Active<ObstacleBase>().Single().LaneId), Active<ObstacleBase>().Single().transform.position.x, 3);

        GameplayCore.ObjectManager.Boss.Health.Hit(5f);
        // A hit of 5 on 10 health should bring the bar's fill to 5 / 10 = 0.5.
        GameplayScene.TickUntil(() => Mathf.Approximately(bar.fillAmount, 0.5f));
        // Far more than the remaining health, so this hit kills the boss.
        GameplayCore.ObjectManager.Boss.Health.Hit(100f);

        Assert.Equal(GameState.WorldEnding, GameplayCore.GameStateController.State);
        Assert.False(hud.activeSelf);
        Assert.Same(second, App.Worlds.CurrentWorld);
        // After the death, the current world is already the second one.
        Assert.True(App.Worlds.CanBeCompleted);

        // The ending portal comes in and the player flies out through it.
        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Finished);
        Assert.NotNull(GameplayCore.ObjectManager.EndingPortal);
    }

    [Fact]
    public void CompanionPickup_SpawnsACompanionBesideThePlayer_ForTheCompanionBoostsTime()
    {
        // Sets the companion boost to last one second, which the last assertion measures.
        scene.BoostUpgrades[BoostType.Companion].CurrentLevelItem.SetDuration(1f);
        scene.PlayPastIntro();
        float pickedUp = Time.time;
        var pickup = GameplayScene.MakeConfig<PickupConfig>(scene.PickupPrefab, typeof(PhysicsMovement), 0f);
        pickup.pickupResourceType = PickupResourceType.Companion;
        // Spawned at the player's own position, so it is collected without having to move.
        GameplayCore.Spawner.SpawnTrackObject<Pickup>(pickup, GameplayScene.Player.transform.position);

        // Two frames give the pickup time to be collected and the companion time to appear.
        GameplayScene.Tick(2);

        var companion = Active<AiAgent>().Single();
        Assert.Equal(GameplayScene.Player.transform.position + new Vector3(1.5f, 0f, 0f), companion.transform.position);

        GameplayScene.TickUntil(() => !companion.gameObject.activeSelf);
        Assert.Empty(Active<AiAgent>());
        // The companion lasted between 1 and 1.1 seconds after the pickup, matching the one-second
        // duration plus frame time.
        Assert.InRange(Time.time - pickedUp, 1f, 1.1f);
    }
}
