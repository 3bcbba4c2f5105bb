/*
 * Shows the lootbox price on a button and opens the lootbox panel when clicked. OnEnable
 * subscribes to the lootbox's opened event and refreshes the label, so after each opening the
 * label and clickability are worked out again. OnDisable removes the subscription, so a disabled
 * subpanel gets no updates.
 */
using DG.Tweening;
using Game.Lootboxes;
using Game.Lootboxes.Rewards;
using JetBrains.Annotations;
using Shared.WindowSystem;
using TMPro;
using UnityEngine;

public class CompanionsSubpanel : MonoBehaviour
{
    #region Constants

    private const string TEXT_NO_BOXES = "NO MORE BOXES";
    private const string TEXT_OPEN = "OPEN";

    #endregion Constants

    #region Inspector Variables

    [SerializeField] private PanelManager panelManager;
    [SerializeField] private Lootbox     lootbox;

    [SerializeField] private TextMeshProUGUI txtLootboxPrice;
    [SerializeField] private CanvasGroup     lootboxCanvas;

    #endregion


    #region Open Lootbox Panel

    [UsedImplicitly]
    public void OpenLootbox()
    {
        Core.Analytics.OpenLootboxClicked(lootbox.Price.amount);
        panelManager.Open("lootbox", true);
    }

    #endregion

    #region Lootbox

    private const string PRICE_FORMAT = "<sprite=0> {0}";

    private void OnEnable()
    {
        lootbox.onLootboxOpened += OnLootboxOpened;
        SetLootboxPrice();
    }

    private void OnDisable()
    {
        lootbox.onLootboxOpened -= OnLootboxOpened;
    }

    private void OnLootboxOpened(Reward reward)
    {
        SetLootboxPrice();
    }

    private void SetLootboxPrice()
    {
        var hasRewardsLeft = lootbox.HasActiveRewards();

        var price = lootbox.Price;

        // There are three cases: no active rewards gives TEXT_NO_BOXES, a price of 0 gives
        // TEXT_OPEN, and otherwise a price of 50 becomes "<sprite=0> 50", which draws TextMeshPro
        // sprite 0 before the number.
        txtLootboxPrice.text =
            hasRewardsLeft
            ? price.amount == 0
              ? TEXT_OPEN
              : string.Format(PRICE_FORMAT, lootbox.Price.amount)
            : TEXT_NO_BOXES;
        // The canvas group only takes input while rewards remain.
        lootboxCanvas.interactable = hasRewardsLeft;
    }

    #endregion
}
