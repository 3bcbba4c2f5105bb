/*
 * Runs a lootbox opening when the panel is enabled and shows the companion that was won. If the
 * price can't be paid, the panel closes at once and shows a can't-afford popup. Otherwise it
 * subscribes to the opened event and opens the lootbox 0.3 seconds later. The sound and particle
 * methods are public so they can be called from outside.
 */
using DG.Tweening;
using Game.Lootboxes;
using Game.Lootboxes.Rewards;
using Game.Utils;
using SELNOMEX.Audio.API;
using JetBrains.Annotations;
using Shared.WindowSystem;
using Shared.WindowSystem.Popups;
using UnityEngine;
using UnityEngine.UI;

public class LootboxPanel : PanelBase
{
    #region Inspector Variables
    [SerializeField] private Lootbox lootbox;
    [SerializeField] private Image rewardIcon;
    [SerializeField] private ParticleSystem particleSystem;
    [SerializeField] private AudioClip sfxDrop;
    [SerializeField] private AudioClip sfxOpen;
    #endregion


    #region Unity API

    private void OnEnable()
    {
        // Go back if the lootbox can't be afforded
        if (!Core.Application.App.Economy.HasEnough(lootbox.Price))
        {
            Deactivate();
            Singleton<PopUpsManager>.Instance.ShowCantAffordItemPopup();
            // Records the click with an amount of 0 instead of the price.
            Core.Analytics.OpenLootboxClicked(0);
            return;
        }

        particleSystem.Stop();
        lootbox.onLootboxOpened += OnLootboxOpened;
        // The third argument makes the delay ignore Time.timeScale, so the opening still happens
        // while time is paused or slowed.
        DOVirtual.DelayedCall(0.3f, () => { lootbox.Open(); }, true);
    }

    private void OnDisable()
    {
        lootbox.onLootboxOpened -= OnLootboxOpened;
    }

    #endregion

    private void OnLootboxOpened(Reward reward)
    {
        var companionReward = reward as CompanionReward;
        // Rewards of other types leave the icon as it was.
        if (companionReward == null)
        {
            return;
        }

        rewardIcon.sprite = companionReward.Config.icon;
    }

    #region Sound

    public void PlayDropSound()
    {
        HAudio.Sound.Play(sfxDrop, 1);
    }

    public void PlayOpenSound()
    {
        HAudio.Sound.Play(sfxOpen, 1);
    }

    #endregion

    #region Particles

    [UsedImplicitly]
    public void PlayParticles()
    {
        // Simulate(0) restarts the system at time zero, so each call plays from the start even if
        // particles are still running.
        particleSystem.Simulate(0);
        particleSystem.Play();
    }

    #endregion
}
