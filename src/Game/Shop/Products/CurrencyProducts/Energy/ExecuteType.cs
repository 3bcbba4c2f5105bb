namespace Game.Shop.Products.CurrencyProducts.Energy
{
    /// <summary>
    /// What an energy product does; serialized by value in assets.
    /// </summary>
    public enum ExecuteType
    {
        FillEnergy = 0,
        ExtendEnergyLimit = 1
    }
}
