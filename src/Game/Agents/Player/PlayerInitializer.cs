/*
 * Builds the player's visual from the current tier item. Awake instantiates the item's prefab as a
 * child, and Start applies the item's gun animation and muzzle flash positions to that instance.
 * The split relies on Unity running Awake before Start, so playerView exists by the time
 * PrepareGuns reads it.
 */
using Core.Application;
using UnityEngine;

namespace Game.Agents.Player
{
    public class PlayerInitializer : MonoBehaviour
    {
        private GameObject playerView;

        private void Awake()
        {
            InitPlayerView();
        }

        private void Start()
        {
            PrepareGuns();
        }

        private void InitPlayerView()
        {
            playerView = Instantiate(App.TierUpgrade.CurrentLevelItem.prefab, transform);
        }

        private void PrepareGuns()
        {
            // A null gun animation leaves whatever animation the prefab already has.
            var animation = App.TierUpgrade.CurrentLevelItem.gunAnimation;
            if (animation != null)
            {
                var manualSpriteAnimation = playerView.GetComponentInChildren<Game.Animations.ManualSpriteAnimation>();
                if (manualSpriteAnimation != null)
                {
                    manualSpriteAnimation.animationData = animation;
                    manualSpriteAnimation.Refresh();
                }
            }
            
            // Unlike the animation step this runs unconditionally, so the instantiated prefab is
            // expected to carry a PlayerViewInitializer component.
            playerView.GetComponent<PlayerViewInitializer>().SetMuzzleFlashPosition(App.TierUpgrade.CurrentLevelItem.muzzleFlashPositions);
        }
    }
}
