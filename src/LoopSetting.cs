/*
 * Serializable DOTween loop type and loop count, with count defaulting to one.
 */
using System;
using DG.Tweening;

[Serializable]
public class LoopSetting {
    public LoopType LoopType;
    public int LoopCount = 1;
}
