/*
 * Declares an empty component; attaching it adds no behaviour.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Game.UI.Widgets.TextDialogues
{
    public class TextDialogueDotweenEffect : MonoBehaviour
    {
    }
}
