namespace Game.Effects.Api
{
    /// <summary>
    /// How a track object shows its death: nothing, its own prefab, or an effect of
    /// EffectsController.
    /// </summary>
    public enum VisualEffectType
    {
        None,
        Custom,
        Animation
    }
}
