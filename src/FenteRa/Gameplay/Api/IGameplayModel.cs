using FenteRa.Currencies;

namespace FenteRa.Gameplay.Api
{
    public interface IGameplayModel
    {
        void StartGameplay();
        void EndGameplay();
        bool CanContinue();
        bool TryContinue();
        Currency GetContinueData();
    }
}
