/*
 * Signal with the id of an upgrade that TryUnlock moved to level 0.
 */
namespace FenteRa.Upgrades.Signals
{
    public struct OnItemUnlockedSignal
    {
        public string upgradeID;

        public OnItemUnlockedSignal(string upgradeID)
        {
            this.upgradeID = upgradeID;
        }
    }
}
