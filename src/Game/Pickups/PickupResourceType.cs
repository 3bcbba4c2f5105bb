/*
 * Enum of pickup resource kinds; with no explicit values, Health is 0 and Companion is 5.
 */
namespace Game.Pickups
{
    public enum PickupResourceType
    {
        Health,
        Experience,
        HardCurrency,
        SoftCurrency,
        Boost,
        Companion
    }
}
