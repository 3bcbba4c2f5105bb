using System;
using Game.Agents;
using Game.Agents.Player;
using Game.Boosts;
using Game.Configs;
using Game.Core;
using Game.Core.Managers;
using Game.Environment;
using Game.Movement;
using Game.Movement.Implementation;
using Game.Obstacles;
using Game.Pickups;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's jobs through GameMaster and GameplayCore as the gameplay scene joins them.
/// </summary>
public class GameplayTests : IDisposable
{
    private readonly GameplayScene scene = new GameplayScene();

    public void Dispose() => scene.Dispose();

    private static PlayerAgent Player => GameplayScene.Player;
    private static Vector3 Above(float y) => Player.transform.position + Vector3.up * y;

    private T Spawn<T>(TrackObjectConfig config, Vector3 position) where T : TrackObject =>
        GameplayCore.Spawner.SpawnTrackObject<T>(config, position);

    private AgentConfig Enemy(GameObject prefab, float health, int points)
    {
        var config = GameplayScene.MakeConfig<AgentConfig>(prefab, typeof(StaticMovement), 0f);
        config.health = health;
        config.points = points;
        config.damage = 50f;
        return config;
    }

    [Fact]
    public void RunStarts_PassesIntoPlaying_AndGainsDistanceAndScore()
    {
        GameplayScene.Tick();

        Assert.Equal(GameState.Intro, GameplayCore.GameStateController.State);
        Assert.True(GameplayCore.Boosts.IsActive(BoostType.Nitro));
        Assert.NotNull(Player);

        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Playing);
        Assert.Equal(0f, GameplayCore.Session.Distance);

        GameplayScene.Tick(60);

        Assert.True(GameplayCore.Session.Distance > 0f);
        Assert.Equal((int)GameplayCore.Session.Distance, GameplayCore.ScoreManager.DistanceScore);
        Assert.Equal(GameplayCore.ScoreManager.DistanceScore, GameplayCore.ScoreManager.TotalScore);
    }

    [Fact]
    public void PlayerShot_KillsEnemy_AndScores()
    {
        scene.PlayPastIntro();
        var enemy = Spawn<AiAgent>(Enemy(scene.EnemyPrefab, 10f, 25), Above(4f));

        // The finger held on the screen fires the guns.
        UnityEngine.Input.SetPointer(true, new Vector2(540, 400));
        GameplayScene.TickUntil(() => !enemy.IsAlive);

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
        config.shootingData = new[] { new AIShootingData { gunData = GameplayScene.Gun(GameplayScene.Shot(15f), 1f) } };
        Spawn<ShootingAgent>(config, Above(5.5f));

        GameplayScene.TickUntil(() => Player.Health.CurrentHealth < GameplayScene.PlayerHealth);

        // One enemy shot: the game's damage curve gives 10.
        Assert.Equal(GameplayScene.PlayerHealth - 10f, Player.Health.CurrentHealth);
        Assert.Equal("projectile", Player.Health.LastDamageProviderId);
    }

    [Fact]
    public void Obstacle_KillsPlayer_AndRunWaitsToContinue()
    {
        scene.PlayPastIntro();
        var player = Player;
        Spawn<ObstacleBase>(GameplayScene.MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f), Above(1.5f));

        GameplayScene.TickUntil(() => GameplayCore.GameStateController.State == GameState.Continue);

        Assert.False(player.IsAlive);
        Assert.Equal("obstacle", player.Health.LastDamageProviderId);
        Assert.Null(Player);
        Assert.Equal(1, GameplayCore.Session.PlayerDeathCount);
        Assert.False(GameplayCore.PlayerInput.IsEnabled);
    }

    [Fact]
    public void ObstacleDuringIntroNitro_BreaksAndLeavesPlayerUnharmed()
    {
        GameplayScene.Tick();
        var obstacle = Spawn<ObstacleBase>(GameplayScene.MakeConfig<ObstacleConfig>(scene.ObstaclePrefab, typeof(StaticMovement), 0f), Above(0f));

        GameplayScene.Tick(2);

        Assert.False(obstacle.gameObject.activeSelf);
        Assert.True(Player.IsAlive);
        Assert.Equal(GameplayScene.PlayerHealth, Player.Health.CurrentHealth);
        Assert.Equal(GameState.Intro, GameplayCore.GameStateController.State);
    }

    [Theory]
    [InlineData(PickupResourceType.Health, 20f)] // 10 health times the Health boost value 2
    [InlineData(PickupResourceType.Experience, 10f)]
    [InlineData(PickupResourceType.HardCurrency, 10f)]
    [InlineData(PickupResourceType.SoftCurrency, 15f)] // 10 coins times the tier's multiplier 1.5
    [InlineData(PickupResourceType.Boost, 1f)]
    public void Pickup_AppliesItsEffectOnce(PickupResourceType kind, float gain)
    {
        scene.PlayPastIntro();
        Player.Health.Hit(50f);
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
        Assert.Equal(0, GameplayCore.ObjectManager.GetPickupsCount);
    }

    [Fact]
    public void SlowTime_FollowsTheFinger()
    {
        scene.PlayPastIntro();
        GameplayScene.Tick(30);
        Assert.Equal(0.6f, Time.timeScale, 3);

        UnityEngine.Input.SetPointer(true, new Vector2(540, 400));
        GameplayScene.Tick(30);
        Assert.Equal(1f, Time.timeScale, 3);

        UnityEngine.Input.SetPointer(false, new Vector2(540, 400));
        GameplayScene.Tick(30);
        Assert.Equal(0.6f, Time.timeScale, 3);
    }
}
