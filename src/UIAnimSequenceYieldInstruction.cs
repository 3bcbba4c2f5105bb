using DG.Tweening;
using UnityEngine;

/// <summary>
/// Lets a coroutine wait until a UIAnimSequence has finished playing.
/// </summary>
public class UIAnimSequenceYieldInstruction : CustomYieldInstruction
{
    private readonly Sequence sequence;

    public UIAnimSequenceYieldInstruction(Sequence sequence)
    {
        this.sequence = sequence;
    }

    public override bool keepWaiting => sequence != null && sequence.IsActive() && sequence.IsPlaying();
}
