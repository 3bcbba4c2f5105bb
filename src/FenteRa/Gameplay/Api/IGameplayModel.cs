using FenteRa.Currencies;

namespace FenteRa.Gameplay.Api
{
    public interface IGameplayModel
    {
        void StartGameplay();
        void EndGameplay();
        bool TryContinue();
        /// <summary>
        /// The continue data comes back as a Currency, an id with an amount.
        /// </summary>
        Currency GetContinueData();
    }
}
