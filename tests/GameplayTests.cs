/*
 * Checks a whole run's behaviour through GameplayCore's static services. Each test gets a new
 * GameplayScene from the field initializer and disposes it afterwards, because xUnit builds one
 * instance per test. Tests advance frames with Tick or TickUntil, spawn track objects through
 * GameplayCore.Spawner relative to the player, and press, move or release the pointer with
 * UnityEngine.Input.SetPointer to fire, steer and end slow time. Expected numbers follow from
 * GameplayScene's configs: damage 10 from the curve, boost values of 1.5 (Health 2), a
 * soft-currency multiplier of 1.5 and a 0.5 s Nitro. Most tests call PlayPastIntro first; the
 * intro tests tick once and act while Nitro is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Application;
using Game.Agents;
using Game.Agents.Player;
using Game.Boosts;
using Game.Configs;
using Game.Core;
using Game.Core.Managers;
using Game.Effects;
using Game.Effects.Api;
using Game.Effects.PlayerEffects;
using Game.Environment;
using Game.Movement;
using Game.Movement.Implementation;
using Game.Obstacles;
using Game.Pickups;
using Game.Shooting.Projectile;
using Game.Utils;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The run's jobs through GameMaster and GameplayCore as the gameplay scene joins them.
/// </summary>
public class GameplayTests : IDisposable
{
    /// <summary>
    /// Built per test instance, so every test starts from cleared statics and an empty save folder.
    /// </summary>
    private readonly GameplayScene scene = new GameplayScene();

    public void Dispose() => scene.Dispose();

    private static PlayerAgent Player => GameplayScene.Player;
    /// <summary>
    /// Measured from where the player is now, so spawn positions stay relative to the ship wherever
    /// it has moved.
    /// </summary>
    private static Vector3 Above(float y) => Player.transform.position + Vector3.up * y;

    private T Spawn<T>(TrackObjectConfig config, Vector3 position) where T : TrackObject =>
        GameplayCore.Spawner.SpawnTrackObject<T>(config, position);

    private ProjectileBase Shot(Team team, Vector3 position)
    {
        // A shot that starts at speed 0, so it stays where it is placed; its team decides whether
        // the end of Nitro wipes it.
        var shot = Spawn<ProjectileBase>(GameplayScene.Shot(0f), position);
        shot.Set(10f, team);
        return shot;
    }

    private AgentConfig Enemy(GameObject prefab, float health, int points)
    {
        // Static movement at speed 0 keeps the enemy where it was spawned; damage is 50 for every
        // enemy made here.
        var config = GameplayScene.MakeConfig<AgentConfig>(prefab, typeof(StaticMovement), 0f);
        config.health = health;
        config.points = points;
        config.damage = 50f;
        return config;
    }

    [Fact]
    public void RunStarts_PassesIntoPlaying_AndGainsDistanceAndScore()
    {
        // One frame runs Start: the run is in Intro with Nitro active and the player spawned.
        GameplayScene.Tick();

        Assert.Equal(GameState.Intro, GameplayCore.GameStateController.State);
        Assert.True(GameplayCore.Boosts.IsActive(BoostType.Nitro));
        Assert.NotNull(Player);

        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Playing);
        // No distance has been added by the time the run enters Playing.
        Assert.Equal(0f, GameplayCore.Session.Distance);

        GameplayScene.Tick(60);

        Assert.True(GameplayCore.Session.Distance > 0f);
        // Distance score is the integer part of the distance; with no kills or pickups, it is also
        // the total.
        Assert.Equal((int)GameplayCore.Session.Distance, GameplayCore.ScoreManager.DistanceScore);
        Assert.Equal(GameplayCore.ScoreManager.DistanceScore, GameplayCore.ScoreManager.TotalScore);
    }

    [Fact]
    public void PlayerShot_KillsEnemy_AndScores()
    {
        scene.PlayPastIntro();
        var enemy = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 10f, 25), Above(6f));
        // Ten frames without firing show that the enemy is not hit by anything else.
        GameplayScene.Tick(10);
        Assert.True(enemy.IsAlive);

        // The finger held on the screen fires the guns.
        UnityEngine.Input.SetPointer(true, new Vector2(540, 400));
        GameplayScene.TickUntil(() => !enemy.IsAlive);

        // 25 is the enemy's own points, with no Score boost active; the enemy object is
        // deactivated, not destroyed.
        Assert.Equal(25, GameplayCore.ScoreManager.EnemiesScore);
        Assert.Equal(GameplayScene.PlayerHealth, Player.Health.CurrentHealth);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyShot_DamagesPlayer()
    {
        scene.PlayPastIntro();
        var config = GameplayScene.MakeConfig<ShootingAgentConfig>(scene.ShootingEnemyPrefab, typeof(StaticMovement), 0f);
        config.health = 10f;
        config.damage = 50f;
        // Fire rate 1 with shots at speed 15, from 5.5 units above the player.
        config.shootingData = new[] { new AIShootingData { gunData = GameplayScene.Gun(GameplayScene.Shot(15f), 1f) } };
        Spawn<ShootingAgent>(config, Above(5.5f));

        GameplayScene.TickUntil(() => Player.Health.CurrentHealth < GameplayScene.PlayerHealth);

        // One enemy shot: the game's damage curve gives 10.
        Assert.Equal(GameplayScene.PlayerHealth - 10f, Player.Health.CurrentHealth);
        // The provider id records that the damage came from a projectile.
        Assert.Equal("projectile", Player.Health.LastDamageProviderId);
    }

    [Fact]
    public void Obstacle_KillsPlayer_AndRunWaitsToContinue()
    {
        scene.PlayPastIntro();
        var player = Player;
        // A static obstacle 1.5 units above the player, outside the intro's Nitro.
        Spawn<ObstacleBase>(GameplayScene.MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f), Above(1.5f));

        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Continue);

        Assert.False(player.IsAlive);
        Assert.Equal("obstacle", player.Health.LastDamageProviderId);
        // The manager drops its player reference while the local copy can still be read.
        Assert.Null(Player);
        Assert.Equal(1, GameplayCore.Session.PlayerDeathCount);
        // Input is off while the run waits to continue, as in the FoundationTests state check.
        Assert.False(GameplayCore.PlayerInput.IsEnabled);
    }

    [Fact]
    public void ObstacleDuringIntroNitro_BreaksAndLeavesPlayerUnharmed()
    {
        GameplayScene.Tick();
        // Placed right on the player during the intro's Nitro.
        var obstacle = Spawn<ObstacleBase>(GameplayScene.MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f), Above(0f));

        GameplayScene.Tick(2);

        Assert.False(obstacle.gameObject.activeSelf);
        Assert.True(Player.IsAlive);
        Assert.Equal(GameplayScene.PlayerHealth, Player.Health.CurrentHealth);
        // Two frames later the obstacle is gone and the run is still in Intro.
        Assert.Equal(GameState.Intro, GameplayCore.GameStateController.State);
    }

    /// <summary>
    /// Experience and HardCurrency add the plain 10; the Boost case measures 0 before and 1 after
    /// the Damage boost turns on.
    /// </summary>
    [Theory]
    [InlineData(PickupResourceType.Health, 20f)] // 10 health times the Health boost value 2
    [InlineData(PickupResourceType.Experience, 10f)]
    [InlineData(PickupResourceType.HardCurrency, 10f)]
    [InlineData(PickupResourceType.SoftCurrency, 15f)] // 10 coins times the tier's multiplier 1.5
    [InlineData(PickupResourceType.Boost, 1f)]
    public void Pickup_AppliesItsEffectOnce(PickupResourceType kind, float gain)
    {
        scene.PlayPastIntro();
        // Health is lowered to 50 first, so the Health case measures a gain from below the
        // maximum.
        Player.Health.Hit(50f);
        // Reads the one value that each pickup kind changes.
        float Effect() => kind switch
        {
            PickupResourceType.Health => Player.Health.CurrentHealth,
            PickupResourceType.Experience => GameplayCore.Session.Experience,
            PickupResourceType.HardCurrency => GameplayCore.Session.HardCurrency,
            PickupResourceType.SoftCurrency => GameplayCore.Session.SoftCurrency,
            _ => GameplayCore.Boosts.IsActive(BoostType.Damage) ? 1f : 0f,
        };
        var before = Effect();
        var config = GameplayScene.MakeConfig<PickupConfig>(scene.PickupPrefab, typeof(PhysicsMovement), 0f);
        config.pickupResourceType = kind;
        config.resourceAmount = 10;
        config.boostType = BoostType.Damage;

        Spawn<Pickup>(config, Player.transform.position);
        GameplayScene.Tick(30);

        Assert.Equal(before + gain, Effect());
        // A pickup count of 0 after 30 frames shows it was collected, and the single gain shows it
        // was applied once.
        Assert.Equal(0, GameplayCore.ObjectManager.GetPickupsCount);
    }

    [Fact]
    public void SlowTime_FollowsTheFinger()
    {
        scene.PlayPastIntro();
        GameplayScene.Tick(30);
        // With no finger down, time runs at 0.6 after the intro; the third argument compares to 3
        // decimal places.
        Assert.Equal(0.6f, Time.timeScale, 3);

        UnityEngine.Input.SetPointer(true, new Vector2(540, 400));
        GameplayScene.Tick(30);
        Assert.Equal(1f, Time.timeScale, 3);

        UnityEngine.Input.SetPointer(false, new Vector2(540, 400));
        GameplayScene.Tick(30);
        Assert.Equal(0.6f, Time.timeScale, 3);
    }

    [Fact]
    public void Finger_SteersTheShipSideways_WithinTheTrack()
    {
        scene.PlayPastIntro();
        UnityEngine.Input.SetPointer(true, new Vector2(540, 400));
        // The first press only sets where the finger is, so the next move is measured from 540.
        GameplayScene.Tick();
        var start = Player.transform.position;

        UnityEngine.Input.SetPointer(true, new Vector2(640, 400));
        GameplayScene.Tick();
        // 100 pixels to the right move the ship 100 × WorldUnitsPerPixel in x, with no change in
        // y.
        Assert.Equal(start.x + 100 * GameplayCore.CameraController.WorldUnitsPerPixel, Player.transform.position.x, 4);
        Assert.Equal(start.y, Player.transform.position.y);

        UnityEngine.Input.SetPointer(true, new Vector2(5000, 400));
        GameplayScene.Tick();
        // A press far off to the right leaves the ship exactly on the track's right boundary.
        Assert.Equal(GameplayCore.Track.GetBoundary().right, Player.transform.position.x);
    }

    [Fact]
    public void NitroEnd_WipesEnemiesObstaclesAndEnemyShots_ButNotPlayerShots()
    {
        // One frame, so the objects below are spawned while the intro's Nitro is active.
        GameplayScene.Tick();
        var enemy = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 10f, 0), new Vector3(2f, 3f));
        var obstacle = Spawn<ObstacleBase>(GameplayScene.MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f), new Vector3(-2f, 3f));
        var enemyShot = Shot(Team.Enemy, new Vector3(1f, 1f));
        var playerShot = Shot(Team.Friend, new Vector3(-1f, 1f));

        // Nitro lasts 0.5 s here, about 30 frames.
        GameplayScene.TickUntil(() => !GameplayCore.Boosts.IsActive(BoostType.Nitro));

        Assert.False(enemy.gameObject.activeSelf);
        Assert.False(obstacle.gameObject.activeSelf);
        Assert.False(enemyShot.gameObject.activeSelf);
        // Only the player's shot survives; the enemy, the obstacle and the enemy shot are all
        // deactivated.
        Assert.True(playerShot.gameObject.activeSelf);
    }

    [Fact]
    public void DamageBoost_AddsAShotToEachBurst_AndScalesTheirDamage()
    {
        scene.PlayPastIntro();
        GameplayCore.Boosts.Activate(BoostType.Damage);

        UnityEngine.Input.SetPointer(true, new Vector2(540, 400));
        GameplayScene.Tick();

        // The curve's 10 damage times the boost's 1.5, shared by the burst of two.
        var shots = Object.FindObjectsOfType<ProjectileBase>(false);
        // Main gun count 1 plus the one shot the Damage boost adds.
        Assert.Equal(2, shots.Length);
        Assert.All(shots, shot => Assert.Equal(7.5f, shot.Damage));
    }

    [Fact]
    public void ScoreBoost_MultipliesEnemyPoints()
    {
        scene.PlayPastIntro();
        GameplayCore.Boosts.Activate(BoostType.Score);

        Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 10f, 20), Above(6f)).Health.Hit(10f);

        // Hit kills it at once with no frame in between: 20 points × 1.5 = 30.
        Assert.Equal(30, GameplayCore.ScoreManager.EnemiesScore);
    }

    [Fact]
    public void Speed_FollowsTheGameCurveByScore_TimesNitro()
    {
        // Score is read in main gun ranges of 100: speed 5 at score 0, 10 from score 100 on.
        GameplayScene.Set(scene.GameConfig, "speedScale", AnimationCurve.Linear(0f, 5f, 1f, 10f));
        scene.PlayPastIntro();
        GameplayScene.Tick(10);
        // The linear curve over score/100 gives 5 + 5 × score/100, that is 5 + score/20; at score
        // 40 that is 7.
        Assert.Equal(5f + GameplayCore.ScoreManager.TotalScore / 20f, GameplayCore.Session.Speed, 3);

        GameplayCore.ScoreManager.AddEnemiesScore(100);
        // At score 100 or more the curve sits at its last key, 10.
        Assert.Equal(10f, GameplayCore.Session.Speed, 3);

        // Nitro is lengthened to 5 s so it is still on after the 60 frames; 10 × 1.5 = 15.
        scene.BoostUpgrades[BoostType.Nitro].CurrentLevelItem.SetDuration(5f);
        GameplayCore.Boosts.Activate(BoostType.Nitro);
        GameplayScene.Tick(60);
        Assert.Equal(15f, GameplayCore.Session.Speed, 3);
    }

    [Fact]
    public void PassingTheHighScore_AnnouncesIt_ThenKeepsTheStoredBestUpToDate()
    {
        var label = new GameObject("Info").AddComponent<TMPro.TextMeshProUGUI>();
        var infos = new GameObject("TextInfos").AddComponent<TextInfoController>();
        // The label shows info texts; two white colours are given, one per type colour slot.
        GameplayScene.Set(infos, "label", label);
        GameplayScene.Set(infos, "typeColors", new[] { Color.white, Color.white });
        GameplayScene.Set(GameplayCore.EffectsController, "textInfos", infos);
        // A stored best of 10 is passed within a few frames of play.
        App.PlayerProfile.Highscore = 10;
        scene.PlayPastIntro();

        GameplayScene.TickUntil(() => label.text == "new_highscore");
        Assert.Equal(GameplayCore.ScoreManager.TotalScore, App.PlayerProfile.Highscore);

        GameplayScene.Tick();
        // One frame later the stored best still equals the growing total, so it keeps being
        // updated after the announcement.
        Assert.Equal(GameplayCore.ScoreManager.TotalScore, App.PlayerProfile.Highscore);
    }

    [Fact]
    public void EnemyDeath_ShowsItsEffectAndPoints_WhereItDied()
    {
        var boom = new GameObject("Boom", typeof(ParticleSystem));
        boom.SetActive(false);
        // The prefab is played for effects of type Animation, which this enemy's config names
        // below.
        GameplayScene.Set(GameplayCore.EffectsController, "particleEffects", new List<EffectsController.ParticleEffect>
        {
            new EffectsController.ParticleEffect { type = VisualEffectType.Animation, prefab = boom },
        });
        scene.PlayPastIntro();
        var config = Enemy(scene.EnemyPrefab, 10f, 25);
        config.destroyEffect = VisualEffectType.Animation;
        var enemy = Spawn<AiAgent>(config, Above(6f));
        var place = enemy.transform.position;

        // Both the effect and the "+25" text are checked right after the hit, without a frame, at
        // the enemy's position.
        enemy.Health.Hit(10f);

        var effect = Object.FindObjectsOfType<ParticleSystem>(false).Single();
        Assert.True(effect.isPlaying);
        Assert.Equal(place, effect.transform.position);
        var text = Object.FindObjectsOfType<FloatingText>(false).Single();
        Assert.Equal("+25", text.GetComponent<TMPro.TextMeshPro>().text);
        Assert.Equal(place, text.transform.position);
        // The effect goes back to the pool when its particles are done.
        GameplayScene.TickUntil(() => !effect.gameObject.activeSelf);
    }

    [Fact]
    public void DeathExplosion_HitsEachEnemyInItsRangeOnce()
    {
        scene.PlayPastIntro();
        var bomb = Enemy(scene.EnemyPrefab, 10f, 0);
        // Range 3 and damage 10 with the default explosion timing.
        bomb.explostionData = new ExplosionData { range = 3f, damage = 10f };
        var exploding = Spawn<AiAgent>(bomb, Above(7f));
        // Two enemies at the same distance, one out of range.
        var left = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 25f, 0), Above(7f) - Vector3.right * 2f);
        var right = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 25f, 0), Above(7f) + Vector3.right * 2f);
        // Its offset (2, −4) from the exploding enemy is about 4.47 units, outside range 3; left
        // and right are 2 units away.
        var far = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 25f, 0), Above(3f) + Vector3.right * 2f);

        exploding.Health.Hit(10f);
        GameplayScene.Tick(120);

        // Each enemy in range goes from 25 to 15 over 120 frames, so it was hit once, not once per
        // frame.
        Assert.Equal(15f, left.Health.CurrentHealth);
        Assert.Equal(15f, right.Health.CurrentHealth);
        Assert.Equal(25f, far.Health.CurrentHealth);
    }

    [Fact]
    public void DeathExplosion_StartsAtItsMinTime_AndReachesItsRangeAtItsMaxTime()
    {
        // The track stands still, so the enemy stays where it is.
        GameplayScene.Set(scene.GameConfig, "speedScale", AnimationCurve.Constant(0f, 100f, 0f));
        scene.PlayPastIntro();
        var bomb = Enemy(scene.EnemyPrefab, 10f, 0);
        // The radius grows from 0 at 0.5 s to 2 at 1 s, so it reaches 1.5 at 0.875 s.
        bomb.explostionData = new ExplosionData { range = 2f, damage = 10f, explosionTime = new MinMaxRange.MinMaxFloat(0.5f, 1f) };
        var exploding = Spawn<AiAgent>(bomb, Above(7f));
        var near = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 25f, 0), Above(7f) + Vector3.right * 1.5f);

        exploding.Health.Hit(10f);
        // At 0.8 s the radius is 2 × (0.8 − 0.5) / 0.5 = 1.2, still short of the enemy 1.5 away.
        var start = Time.time;
        GameplayScene.TickUntil(() => Time.time >= start + 0.8f);
        Assert.Equal(25f, near.Health.CurrentHealth);

        GameplayScene.TickUntil(() => Time.time >= start + 1f);
        // By 1 s the radius is 2, so the enemy has taken the 10 damage.
        Assert.Equal(15f, near.Health.CurrentHealth);
    }

    /// <summary>
    /// A boost timer view whose only category is the Damage boost's, with the given timer entries.
    /// </summary>
    private static void DamageBoostTimers(string timersData)
    {
        var category = new GameObject("Category");
        // The category view and the timer template are inactive prefabs that the config hands to
        // BoostTimers.
        category.SetActive(false);
        var view = category.AddComponent<BoostTimerCategory>();
        view.categoryImage = category.AddComponent<UnityEngine.UI.Image>();
        view.timersParent = category.transform;
        var timer = new GameObject("Timer");
        timer.SetActive(false);
        GameplayScene.Set(timer.AddComponent<BoostUITimer>(), "timerProgress", timer.AddComponent<UnityEngine.UI.Image>());
        var config = GameplayScene.Config<BoostsUIConfig>("{'categoriesData':[{'name':'damage','timersData':" + timersData + "}]}");
        config.boostTimerCategory = view;
        config.boostUITimer = timer;
        // Replaces the scene's empty BoostsUIConfig before the run starts, so the timer manager
        // uses this one.
        GameplayScene.Set(GameplayCore.BoostTimers, "config", config);
    }

    [Fact]
    public void BoostTimer_IsNotShown_ForACategoryWithoutTimerEntries()
    {
        DamageBoostTimers("[]");
        scene.PlayPastIntro();

        GameplayCore.Boosts.Activate(BoostType.Damage);

        Assert.True(GameplayCore.Boosts.IsActive(BoostType.Damage));
        // The boost is on, but a category with no timer entries shows no timer.
        Assert.Empty(Object.FindObjectsOfType<BoostUITimer>(false));
    }

    [Fact]
    public void BoostTimer_ShownAgainWhileRunning_StartsOverAndCountsDownOnce()
    {
        // One timer entry in the Damage category.
        DamageBoostTimers("[{'id':''}]");
        scene.PlayPastIntro();
        GameplayCore.Boosts.Activate(BoostType.Damage);
        GameplayScene.Tick(30);

        // Activated again 30 frames after the first time, while its first timer still runs.
        GameplayCore.Boosts.Activate(BoostType.Damage);
        var start = Time.time;
        GameplayScene.TickUntil(() => Time.time >= start + 3f);

        // The boost's 5 s, less the 3 s since it was shown again.
        Assert.Equal(2f, Object.FindObjectsOfType<BoostUITimer>(false).Single().Timer, 1);
    }

    [Fact]
    public void VelocityCalculator_StartsStill_AwayFromTheOrigin()
    {
        var ship = new GameObject("Ship");
        // The ship starts away from the origin, so a first-frame velocity measured from (0, 0)
        // would not be zero.
        ship.transform.position = new Vector3(2f, 5f);
        var calculator = ship.AddComponent<TransformVelocityCalculator>();

        GameplayScene.Tick();

        Assert.Equal(Vector3.zero, calculator.Velocity);
    }
}
