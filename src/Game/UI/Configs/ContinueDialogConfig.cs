/*
 * A plain ScriptableObject asset exposing the continue time and the number of gameplays required
 * before continue is enabled.
 */
using UnityEngine;

namespace Game.UI.Configs
{
    [CreateAssetMenu(fileName = "ContinueDialogConfig", menuName = "Gameplay/Config/UI/ContinueDialogConfig")]
    public class ContinueDialogConfig : ScriptableObject
    {
        [SerializeField] private float continueTime;
        [SerializeField] private int gameplaysCountToEnableContinue;

        public float ContinueTime => continueTime;
        public int GameplaysCountToEnableContinue => gameplaysCountToEnableContinue;
    }
}
