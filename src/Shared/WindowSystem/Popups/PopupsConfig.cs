/*
 * An asset holding the header and body strings for the can't-afford and level-up popups; the
 * inline values are the defaults for newly created assets.
 */
using UnityEngine;

namespace Shared.WindowSystem.Popups
{
    [CreateAssetMenu(fileName = "PopupsConfig", menuName = "Hub/Config/PopupsConfig")]
    public class PopupsConfig : ScriptableObject
    {
        public string cantAffordHeaderText = "Not enought funds";
        public string cantAffordText = "You cant afford this item.";
        public string levelUpHeaderText = "Experience Reward";
        public string levelUpText = "Congratulations! You've leveled up!";
    }
}
