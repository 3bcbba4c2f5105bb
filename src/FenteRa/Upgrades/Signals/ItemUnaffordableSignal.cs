namespace FenteRa.Upgrades.Signals
{
    /// <summary>
    /// Fired when an upgrade was tried without enough currency; nothing was charged.
    /// </summary>
    public struct ItemUnaffordableSignal
    {
        public string upgradeID;

        public ItemUnaffordableSignal(string upgradeID)
        {
            this.upgradeID = upgradeID;
        }
    }
}
