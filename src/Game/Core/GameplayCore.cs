/*
 * Serves as the scene-wide access point for gameplay systems. Scene components and configs are
 * assigned in the inspector and read through static properties that forward to the singleton
 * instance. The score manager, session and game state controller are plain objects built on first
 * access and then reused. Other classes, such as the session and the distance counter, reach every
 * system through these static getters rather than holding references of their own.
 */
using Game.Input.Implementation;
using Game.Boosts;
using Game.Camera.Implementation;
using Game.Configs;
using Game.Core.Managers;
using Game.Distance;
using Game.Effects;
using Game.Items.Upgrades;
using Game.Leveling.Config;
using Game.ObjectManagement.Api;
using Game.ObjectManagement.Implementation.Spawning;
using Game.Score.Config;
using Game.Score.Implementation;
using Game.SlowTime;
using Game.SpawnManagement;
using Game.TimeCounting.Implementation;
using Game.Track;
using Game.Utils;
using Shared.WindowSystem;
using UnityEngine;
using Game.Input.Api;

namespace Game.Core
{
    public class GameplayCore : Singleton<GameplayCore>
    {
        [SerializeField] private CameraComponent cameraController;
        [SerializeField] private CameraShake cameraShake;
        [SerializeField] private TrackBehaviour trackBehaviour;
        [SerializeField] private ObjectManager objectManager;
        [SerializeField] private CollisionManager collisionManager;
        [SerializeField] private BasicSpawner spawner;
        [SerializeField] private EffectsController effectsController;
        [SerializeField] private TimeCounter timeCounter;
        [SerializeField] private PlayerInputController playerInputController;
        [SerializeField] private BoostManager boostManager;
        [SerializeField] private SpawnStrategy spawnStrategy;
        [SerializeField] private DistanceCounter distanceCounter;
        [SerializeField] private TimeController timeController;
        [SerializeField] private LevelColorSetController levelSetController;
        [SerializeField] private CompanionGameplayManager companionGameplayManager;

        /// <summary>
        /// Config assets are only read through the getters below; nothing in this class changes
        /// them.
        /// </summary>
        [Header("Configs")]
        [Space(10)]
        [SerializeField] private AgentConfig playerConfig;
        [SerializeField] private ScoreConfig scoreConfig;
        [SerializeField] private GameConfig gameConfig;
        [SerializeField] private ExperienceConfig expConfig;

        [Header("UI")]
        [SerializeField] private PanelManager gameUIPanelManager;
        [SerializeField] private BoostsTimerManager timersManager;

        /// <summary>
        /// The getters up to Session use a null-conditional on Instance and yield null when no
        /// instance exists; those from GameStateController onward dereference Instance directly and
        /// throw in that case.
        /// </summary>
        public static CameraComponent CameraController => Instance?.cameraController;
        public static CameraShake CameraShake => Instance?.cameraShake;
        public static TrackBehaviour Track => Instance?.trackBehaviour;
        public static ObjectManager ObjectManager => Instance?.objectManager;
        public static CollisionManager CollisionManager => Instance?.collisionManager;
        /// <summary>
        /// The spawner is handed out only as ISpawner, so callers see the interface members and not
        /// the concrete BasicSpawner.
        /// </summary>
        public static ISpawner Spawner => Instance?.spawner;
        public static EffectsController EffectsController => Instance?.effectsController;
        public static TimeCounter TimeCounter => Instance?.timeCounter;
        public static CompanionGameplayManager CompanionGameplayManager => Instance?.companionGameplayManager;
        public static ScoreManager ScoreManager => Instance?.ScoreManagerLazy;
        public static Session Session => Instance?.SessionLazy;
        public static GameStateController GameStateController => Instance.GameStateControllerLazy;
        /// <summary>
        /// Input is likewise handed out only as ITouchInput.
        /// </summary>
        public static ITouchInput PlayerInput => Instance.playerInputController;
        public static PanelManager GameUIPanelManager => Instance.gameUIPanelManager;
        public static BoostsTimerManager BoostTimers => Instance.timersManager;
        public static BoostManager Boosts => Instance.boostManager;
        public static AgentConfig PlayerConfig => Instance.playerConfig;
        public static GameConfig GameConfig => Instance.gameConfig;
        public static ExperienceConfig ExperienceConfig => Instance.expConfig;
        public static SpawnStrategy SpawnStrategy => Instance.spawnStrategy;
        public static DistanceCounter DistanceCounter => Instance.distanceCounter;
        public static TimeController TimeController => Instance.timeController;
        public static LevelColorSetController LevelColorSetController => Instance.levelSetController;

        /// <summary>
        /// These backing fields are not serialized and start null, so each object is created by its
        /// Lazy getter the first time it is read.
        /// </summary>
        private ScoreManager scoreManager;
        private Session session;
        private GameStateController gameStateController;

        private ScoreManager ScoreManagerLazy
        {
            get
            {
                if (scoreManager == null)
                {
                    // Reading Session here builds the session first if needed, so the score
                    // manager is handed the same session object that Session returns.
                    scoreManager = new ScoreManager(scoreConfig, Session);
                }

                return scoreManager;
            }
        }

        private Session SessionLazy
        {
            get
            {
                if (session == null)
                {
                    session = new Session();
                }

                return session;
            }
        }

        private GameStateController GameStateControllerLazy
        {
            get
            {
                if (gameStateController == null)
                {
                    // It is created with no arguments and kept for the lifetime of this component;
                    // GameMaster and DistanceCounter cache this same object in their Awake.
                    gameStateController = new GameStateController();
                }

                return gameStateController;
            }
        }
    }
}
