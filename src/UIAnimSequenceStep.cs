/*
 * Builds one step of a DOTween UI animation from a flags value: each flag set on SequenceType adds
 * either a timed callback or a tween to a shared Sequence. CacheStart must run first, because it
 * wraps the target in TransformHelper objects and records the start position, rotation, scale and
 * alphas that the other methods read. PrepSequence then prepends callbacks that put the targets
 * back into their opening state. A map shared across steps lets only the first step that touches a
 * property of a target prepare it. DoCallbacks inserts instant actions at an absolute time, and
 * DoSequence adds tweens through AddTween, which applies delay, ease, loops and flow. Reset writes
 * the cached values back and empties the alpha cache.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Fields are grouped in an Odin foldout whose title is read from the StepName property through the
/// "$StepName" reference.
/// </summary>
[Serializable]
public class UIAnimSequenceStep
{
    /// <summary>
    /// A flags value, so one step can combine several actions. DoCallbacks and DoSequence test each
    /// bit with HasFlag and run every matching action in a fixed order.
    /// </summary>
    [EnumFlag("Sequence Type")]
    public SequenceTypes SequenceType;

    /// <summary>
    /// Needed by every flag except Wait and Delay. When it is null, DoCallbacks and DoSequence add
    /// nothing for the step, and PrepSequence and CacheStart return at once.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), ~(SequenceTypes.Wait | SequenceTypes.Delay))]
    public GameObject TargetObject;

    /// <summary>
    /// The tag to give to a triggered sequence so others can respond to it
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Sequence)]
    public string SequenceTag = string.Empty;

    /// <summary>
    /// The shake strength
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake)]
    public float Strength = 1f;

    /// <summary>
    /// The shake vibrato
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake | SequenceTypes.Punch)]
    public int Vibrato = 10;

    /// <summary>
    /// The punch elasticity
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Punch)]
    public int Elasticity = 1;

    /// <summary>
    /// The shake randomness
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake)]
    public float Randomness = 90f;

    /// <summary>
    /// The distance when flying off or onto the screen
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fly)]
    public float TravelDistance = 2000f;

    /// <summary>
    /// Consulted only for the first tween a DoSequence call adds. Append and End both append that
    /// tween, Join runs it alongside the preceding tween, and any further tweens of the same step
    /// always join.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [FormerlySerializedAs("ContinueType")]
    [ShowValue("SequenceType", typeof(SequenceTypes), ~SequenceTypes.Wait)]
    public FlowTypes Flow;

    /// <summary>
    /// From animates from the step's own value to the cached start state, and To animates from the
    /// cached start state to the step's value. Only these two values add a tween.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade | SequenceTypes.Fly | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate | SequenceTypes.Color)]
    public MotionTypes MotionType;

    /// <summary>
    /// Fade searches children, including inactive ones, when this is set. Particle also searches
    /// children but passes no includeInactive argument.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade | SequenceTypes.Particle | SequenceTypes.Color)]
    public bool IncludeChildren = true;

    /// <summary>
    /// Cast to int and used as an index into TravelDirections, so the enum's order must match the
    /// four entries there.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fly)]
    public FlyDirections FlyTarget;

    /// <summary>
    /// Wrapped in MoveTransform by CacheStart. Its local position is read when the sequence is
    /// built, not when the tween plays.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Move)]
    public GameObject MoveTarget;

    /// <summary>
    /// The alpha at the step's end of the fade. The other end is the alpha recorded in StartAlphas.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade)]
    public float Alpha;

    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Rotate)]
    public Vector3 Rotation;

    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Scale)]
    public Vector3 Scale;

    /// <summary>
    /// Selects the transform property that Shake and Punch act on. A value other than Position,
    /// Scale or Rotation adds no tween.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake | SequenceTypes.Punch)]
    public ControlTypes ControlType;

    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Punch)]
    public Vector3 Punch;

    /// <summary>
    /// DoColor only affects a Graphic on TargetObject itself, never on its children.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Color)]
    public Color Color;

    /// <summary>
    /// Instant actions add this to currentPosition. Tweens receive it as SetDelay, and only the
    /// first tween a step adds gets it, because AddTween clears ActiveDelay.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), ~SequenceTypes.Wait)]
    public float Delay;

    /// <summary>
    /// Invoked through Event.Event.Invoke at currentPosition + Delay when the Event flag is set.
    /// </summary>
    [FoldoutGroup("$StepName")]
    public EventData Event;

    /// <summary>
    /// Used in place of Ease only when Ease is INTERNAL_Custom.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowValue("Ease", typeof(Ease), Ease.INTERNAL_Custom)]
    public AnimationCurve EaseCurve;

    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade | SequenceTypes.Fly | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate | SequenceTypes.Shake | SequenceTypes.Punch)]
    public bool Loop;

    /// <summary>
    /// Applied only when Loop is true, this is non-null and LoopCount is above 1. A count of 1 or
    /// less plays the tween once.
    /// </summary>
    [FoldoutGroup("$StepName")]
    [ShowIf("Loop")]
    public LoopSetting LoopSettings;

    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade | SequenceTypes.Fly | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate | SequenceTypes.Animation | SequenceTypes.Wait | SequenceTypes.Shake | SequenceTypes.Punch | SequenceTypes.Color)]
    public float Duration = 1f;

    [FoldoutGroup("$StepName")]
    [ShowValue("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade | SequenceTypes.Fly | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate | SequenceTypes.Shake | SequenceTypes.Punch | SequenceTypes.Color)]
    public Ease Ease = Ease.InOutQuad;

    /// <summary>
    /// Null until CacheStart runs. Reset checks for null, but the tween and prepare methods use it
    /// directly.
    /// </summary>
    public TransformHelper TargetTransform
    {
        get;
        private set;
    }

    public TransformHelper MoveTransform
    {
        get;
        private set;
    }

    /// <summary>
    /// Holds the same bits listed on Duration's ShowValue. UsesDuration reports whether any of them
    /// is set.
    /// </summary>
    private const SequenceTypes DurationSequenceTypes = SequenceTypes.Fade |
                                                          SequenceTypes.Fly |
                                                          SequenceTypes.Move |
                                                          SequenceTypes.Scale |
                                                          SequenceTypes.Rotate |
                                                          SequenceTypes.Animation |
                                                          SequenceTypes.Wait |
                                                          SequenceTypes.Shake |
                                                          SequenceTypes.Punch |
                                                          SequenceTypes.Color;

    /// <summary>
    /// Counts the tweens added since the last DoSequence, CacheStart or Reset. Zero means the next
    /// tween follows Flow, and any other value means it joins.
    /// </summary>
    private int TweenSubcount;
    /// <summary>
    /// The delay not yet applied to a tween. The first tween with setDelay consumes it and sets it
    /// to zero.
    /// </summary>
    private float ActiveDelay;

    /// <summary>
    /// Keyed by a CanvasGroup or a Graphic, and filled by CacheStart only for Fade steps. DoFade
    /// reads the entries, and Reset writes them back and then clears the map.
    /// </summary>
    private Dictionary<object, float> StartAlphas = new Dictionary<object, float>();

    /// <summary>
    /// Unit offsets indexed by FlyTarget. Each Vector2 becomes a Vector3 with z set to 0. For
    /// example, index 1 is (1,0,0), so with TravelDistance 2000 the fly end lies 2000 units right
    /// of the start.
    /// </summary>
    public static readonly Vector3[] TravelDirections = new Vector3[]
    {
        new Vector2(-1, 0),
        new Vector2(1, 0),
        new Vector2(0, 1),
        new Vector2(0, -1)
    };

    /// <summary>
    /// Captured by CacheStart. DoReset, the tween methods and Reset use these values, not the
    /// transform's values at build time.
    /// </summary>
    private Vector3 StartPosition;
    private Vector3 StartRotation;
    private Vector3 StartScale;

    /// <summary>
    /// Callbacks are inserted at an absolute time rather than appended, so they take no time and
    /// never move the end of the sequence. ActiveDelay is set here, but the insert methods add
    /// Delay directly.
    /// </summary>
    public void DoCallbacks(Sequence sequence, float currentPosition)
    {
        // Return early for all tweens as null objects break DOTween's internal sorting and safe mode doesn't seem to
        // know this is happening
        if (RequiresObject() && TargetObject == null)
        {
            return;
        }

        ActiveDelay = Delay;
        if (HasFlag(SequenceTypes.Show))
        {
            DoShow(sequence, currentPosition);
        }

        if (HasFlag(SequenceTypes.Hide))
        {
            DoHide(sequence, currentPosition);
        }

        if (HasFlag(SequenceTypes.ResetPosition))
        {
            DoReset(sequence, currentPosition, ControlTypes.Position);
        }

        if (HasFlag(SequenceTypes.ResetRotation))
        {
            DoReset(sequence, currentPosition, ControlTypes.Rotation);
        }

        if (HasFlag(SequenceTypes.ResetScale))
        {
            DoReset(sequence, currentPosition, ControlTypes.Scale);
        }

        if (HasFlag(SequenceTypes.Sequence))
        {
            DoTriggerSequence(sequence, currentPosition);
        }

        if (HasFlag(SequenceTypes.Event))
        {
            DoEvent(sequence, currentPosition);
        }

        if (HasFlag(SequenceTypes.Animation))
        {
            DoAnimation(sequence, currentPosition);
        }

        if (HasFlag(SequenceTypes.Particle))
        {
            DoParticle(sequence, currentPosition);
        }
    }

    /// <summary>
    /// Resetting TweenSubcount makes the first tween follow Flow and the rest join, and resetting
    /// ActiveDelay lets Delay apply once. For example, Fade|Scale with Append and Delay 0.5 appends
    /// the fade with 0.5 s of delay and joins the scale with none.
    /// </summary>
    public void DoSequence(Sequence sequence)
    {
        // Return early for all tweens as null objects break DOTween's internal sorting and safe mode doesn't seem to
        // know this is happening
        if (RequiresObject() && TargetObject == null)
        {
            return;
        }

        TweenSubcount = 0;
        ActiveDelay = Delay;

        if (HasFlag(SequenceTypes.Fade))
        {
            DoFade(sequence);
        }

        if (HasFlag(SequenceTypes.Fly))
        {
            DoFly(sequence);
        }

        if (HasFlag(SequenceTypes.Move))
        {
            DoMove(sequence);
        }

        if (HasFlag(SequenceTypes.Scale))
        {
            DoScale(sequence);
        }

        if (HasFlag(SequenceTypes.Rotate))
        {
            DoRotate(sequence);
        }

        if (HasFlag(SequenceTypes.Shake))
        {
            DoShake(sequence);
        }

        if (HasFlag(SequenceTypes.Punch))
        {
            DoPunch(sequence);
        }

        if (HasFlag(SequenceTypes.Color))
        {
            DoColor(sequence);
        }

        if (HasFlag(SequenceTypes.Wait))
        {
            DoWait(sequence);
        }
    }

    /// <summary>
    /// True when any bit other than Wait and Delay is set. For example, Wait gives false and
    /// Wait|Fade gives true.
    /// </summary>
    private bool RequiresObject()
    {
        return (SequenceType & ~(SequenceTypes.Wait | SequenceTypes.Delay)) != 0;
    }

    /// <summary>
    /// Requires every bit of type to be set. For the single-bit arguments used here, that is the
    /// same as testing for the one bit.
    /// </summary>
    private bool HasFlag(SequenceTypes type)
    {
        return (SequenceType & type) == type;
    }

    private void DoEvent(Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () =>
        {
            Event.Event.Invoke();
        });
    }

    /// <summary>
    /// Restores the values captured at CacheStart, not those present when the sequence was prepared
    /// or built.
    /// </summary>
    private void DoReset(Sequence sequence, float currentPosition, ControlTypes controlType)
    {
        switch (controlType)
        {
            case ControlTypes.Position:
                sequence.InsertCallback(currentPosition + Delay, () =>
                {
                    TargetTransform.LocalPosition = StartPosition;
                });
                break;
            case ControlTypes.Scale:
                sequence.InsertCallback(currentPosition + Delay, () =>
                {
                    TargetTransform.LocalScale = StartScale;
                });
                break;
            case ControlTypes.Rotation:
                sequence.InsertCallback(currentPosition + Delay, () =>
                {
                    TargetTransform.LocalRotation = StartRotation;
                });
                break;
        }
    }

    /// <summary>
    /// Works on TargetObject.transform directly rather than through TargetTransform. Punch is the
    /// vector passed to the selected punch method.
    /// </summary>
    private void DoPunch(Sequence sequence)
    {
        switch (ControlType)
        {
            case ControlTypes.Position:
                AddTween(sequence, TargetObject.transform.DOPunchPosition(Punch, Duration, Vibrato, Elasticity));
                break;
            case ControlTypes.Scale:
                AddTween(sequence, TargetObject.transform.DOPunchScale(Punch, Duration, Vibrato, Elasticity));
                break;
            case ControlTypes.Rotation:
                AddTween(sequence, TargetObject.transform.DOPunchRotation(Punch, Duration, Vibrato, Elasticity));
                break;
        }
    }

    private void DoShake(Sequence sequence)
    {
        switch (ControlType)
        {
            case ControlTypes.Position:
                AddTween(sequence, TargetObject.transform.DOShakePosition(Duration, Strength, Vibrato, Randomness));
                break;
            case ControlTypes.Scale:
                AddTween(sequence, TargetObject.transform.DOShakeScale(Duration, Strength, Vibrato, Randomness));
                break;
            case ControlTypes.Rotation:
                AddTween(sequence, TargetObject.transform.DOShakeRotation(Duration, Strength, Vibrato, Randomness));
                break;
        }
    }

    /// <summary>
    /// The particle systems are gathered when the sequence is built, so systems added later are not
    /// played. Each found system gets its own callback at the same time.
    /// </summary>
    private void DoParticle(Sequence sequence, float currentPosition)
    {
        var particles = IncludeChildren ? TargetObject.GetComponentsInChildren<ParticleSystem>() : TargetObject.GetComponents<ParticleSystem>();
        foreach (var particle in particles)
        {
            sequence.InsertCallback(currentPosition + Delay, () =>
            {
                particle.Play();
            });
        }
    }

    /// <summary>
    /// ChangeStartValue pins the start so the tween does not read the current scale when it begins.
    /// The -1 keeps the duration. For example, From with Scale (0,0,0) and a cached (1,1,1) grows
    /// from zero to full size.
    /// </summary>
    private void DoScale(Sequence sequence)
    {
        switch (MotionType)
        {
            case MotionTypes.From:
                AddTween(sequence, TargetTransform.DoScale(StartScale, Duration).ChangeStartValue(Scale, -1));
                break;
            case MotionTypes.To:
                AddTween(sequence, TargetTransform.DoScale(Scale, Duration).ChangeStartValue(StartScale, -1));
                break;
        }
    }

    private void DoRotate(Sequence sequence)
    {
        switch (MotionType)
        {
            case MotionTypes.From:
                AddTween(sequence, TargetTransform.DoLocalRotate(StartRotation, Duration).ChangeStartValue(Rotation, -1));
                break;
            case MotionTypes.To:
                AddTween(sequence, TargetTransform.DoLocalRotate(Rotation, Duration).ChangeStartValue(StartRotation, -1));
                break;
        }
    }

    private void DoMove(Sequence sequence)
    {
        // Read now, so moving MoveTarget after the sequence is built does not change the tween's
        // end.
        var position = MoveTransform.LocalPosition;
        switch (MotionType)
        {
            case MotionTypes.From:
                AddTween(sequence, TargetTransform.DoLocalMove(StartPosition, Duration).ChangeStartValue(position, -1));
                break;
            case MotionTypes.To:
                AddTween(sequence, TargetTransform.DoLocalMove(position, Duration).ChangeStartValue(StartPosition, -1));
                break;
        }
    }

    /// <summary>
    /// Tweens a throwaway local from 0 to 1 only to fill Duration on the timeline. No ease is set,
    /// but delay, loops and flow still apply.
    /// </summary>
    private void DoWait(Sequence sequence)
    {
        var t = 0f;
        AddTween(sequence, DOTween.To(() => t, v => t = v, 1, Duration), false);
    }


    /// <summary>
    /// Every UIAnimSequence on the target itself, not on its children, receives SequenceTag when
    /// the callback fires.
    /// </summary>
    private void DoTriggerSequence(Sequence sequence, float currentPosition)
    {
        var sequences = TargetObject.GetComponents<UIAnimSequence>();
        foreach (var otherSeq in sequences)
        {
            sequence.InsertCallback(currentPosition + Delay, () =>
            {
                otherSeq.OnTriggerSequence(SequenceTag);
            });
        }
    }

    /// <summary>
    /// Inserted directly, not through AddTween, so Flow, Ease, Loop and TweenSubcount do not affect
    /// it. A missing Animation component or clip adds nothing. For example, a 2 s clip with
    /// Duration 1 plays at double speed.
    /// </summary>
    private void DoAnimation(Sequence sequence, float currentPosition)
    {
        var animation = TargetObject.GetComponent<Animation>();
        if (animation == null)
        {
            return;
        }

        var clip = animation.clip;
        if (clip == null)
        {
            return;
        }
        
        var t = 0f;
        // Drives the clip by sampling it at t, in seconds, from 0 to the clip's length over
        // Duration; inserted at currentPosition + Delay like the other instant actions.
        sequence.Insert(currentPosition + Delay, DOTween.To(() => t, v => {
            t = v;
            clip.SampleAnimation(animation.gameObject, t);
        }, clip.length, Duration));
    }

    private void DoHide(Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () =>
        {
            TargetObject.SetActive(false);
        });
    }

    private void DoShow(Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () =>
        {
            TargetObject.SetActive(true);
        });
    }

    /// <summary>
    /// A CanvasGroup on the target takes precedence, and the target's Graphics are then ignored.
    /// </summary>
    private void DoFade(Sequence sequence)
    {
        var canvasGroup = TargetObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            // The indexer throws when CacheStart did not record this CanvasGroup, for example when
            // it was added after caching.
            var startVal = StartAlphas[canvasGroup];

            switch (MotionType)
            {
                case MotionTypes.From:
                    AddTween(sequence, canvasGroup.DOFade(startVal, Duration).ChangeStartValue(Alpha, -1));
                    break;
                case MotionTypes.To:
                    AddTween(sequence, canvasGroup.DOFade(Alpha, Duration).ChangeStartValue(startVal, -1));
                    break;
            }
        }
        else
        {
            var graphics = IncludeChildren ? TargetObject.GetComponentsInChildren<Graphic>(true) : TargetObject.GetComponents<Graphic>();
            foreach (var graphic in graphics)
            {
                // Graphics not recorded at CacheStart are skipped, so they keep their alpha.
                if (StartAlphas.ContainsKey(graphic))
                {
                    var startVal = StartAlphas[graphic];
                    // The RGB channels come from the graphic's colour at build time, and only
                    // alpha differs between the two ends.
                    var destColor = graphic.color;
                    var startColor = destColor;

                    switch (MotionType)
                    {
                        case MotionTypes.From:
                            destColor.a = startVal;
                            startColor.a = Alpha;
                            break;
                        case MotionTypes.To:
                            destColor.a = Alpha;
                            startColor.a = startVal;
                            break;
                    }

                    // Each graphic gets its own tween. Only the first follows Flow, and the rest
                    // join, so all the graphics fade together.
                    AddTween(sequence, graphic.DOColor(destColor, Duration).ChangeStartValue(startColor, -1));
                }
            }
        }
    }

    /// <summary>
    /// DOTween's From() takes the graphic's current colour as the end and sets it to Color when the
    /// tween is built, not when it plays.
    /// </summary>
    private void DoColor(Sequence sequence)
    {
        var graphic = TargetObject.GetComponent<Graphic>();
        if (graphic == null)
        {
            return;
        }

        switch (MotionType)
        {
            case MotionTypes.From:
                AddTween(sequence, graphic.DOColor(Color, Duration).From());
                break;

            case MotionTypes.To:
                AddTween(sequence, graphic.DOColor(Color, Duration));
                break;
        }
    }

    private void DoFly(Sequence sequence)
    {
        // For example, with FlyTarget index 0, TravelDistance 2000 and a start of (100,50,0), the
        // end is (-1900,50,0).
        var endPosition = StartPosition + TravelDirections[(int)FlyTarget] * TravelDistance;
        switch (MotionType)
        {
            case MotionTypes.From:
                // From() uses the transform's position at build time as the end, and moves the
                // target to endPosition as soon as the tween is built.
                AddTween(sequence, TargetTransform.DoLocalMove(endPosition, Duration).From());
                break;
            case MotionTypes.To:
                AddTween(sequence, TargetTransform.DoLocalMove(endPosition, Duration).ChangeStartValue(StartPosition, -1));
                break;
        }
    }

    /// <summary>
    /// Configures one tween and places it on the sequence. Only the first delayed tween of a
    /// DoSequence call carries the step's delay.
    /// </summary>
    private void AddTween(Sequence sequence, Tweener tween, bool setEase = true, bool setDelay = true, bool setLoops = true)
    {
        if (setDelay)
        {
            tween.SetDelay(ActiveDelay);
            ActiveDelay = 0f;
        }

        if (setEase)
        {
            if (Ease == Ease.INTERNAL_Custom)
            {
                tween.SetEase(EaseCurve);
            }
            else
            {
                tween.SetEase(Ease);
            }
        }

        if (setLoops)
        {
            if (Loop && LoopSettings != null && LoopSettings.LoopCount > 1)
            {
                tween.SetLoops(LoopSettings.LoopCount, LoopSettings.LoopType);
            }
        }

        // Only the first tween of a step is placed by Flow. Later tweens join it, so all of one
        // step's tweens start together.
        if (TweenSubcount == 0)
        {
            switch (Flow)
            {
                case FlowTypes.Append:
                case FlowTypes.End:
                    sequence.Append(tween);
                    break;
                case FlowTypes.Join:
                    sequence.Join(tween);
                    break;
            }
        }
        else
        {
            sequence.Join(tween);
        }

        ++TweenSubcount;
    }

    /// <summary>
    /// Prepended callbacks run at the start of every play, so each play begins from the same state.
    /// Show prepares the target as inactive and Hide as active. A target property already marked in
    /// preparedMap by an earlier step is left alone. Every step that prepends something is added to
    /// resetsTime when that set is non-null.
    /// </summary>
    public void PrepSequence(Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, HashSet<UIAnimSequenceStep> resetsTime)
    {

        if (TargetObject == null)
        {
            return;
        }

        if (HasFlag(SequenceTypes.Show))
        {
            PrepareActive(TargetObject, false, sequence, preparedMap, resetsTime);
        }

        if (HasFlag(SequenceTypes.Hide))
        {
            PrepareActive(TargetObject, true, sequence, preparedMap, resetsTime);
        }

        if (HasFlag(SequenceTypes.Fade))
        {
            PrepareFade(TargetObject, sequence, preparedMap, resetsTime);
        }

        if (HasFlag(SequenceTypes.Fly))
        {
            switch (MotionType)
            {
                case MotionTypes.From:
                    {
                        // Matches DoFly's From end, using the current position plus the direction
                        // offset.
                        PreparePosition(TargetObject, TargetTransform.LocalPosition + TravelDirections[(int)FlyTarget] * TravelDistance, sequence, preparedMap, resetsTime);
                        break;
                    }

                case MotionTypes.To:
                    PreparePosition(TargetObject, TargetTransform.LocalPosition, sequence, preparedMap, resetsTime);
                    break;
            }
        }

        if (HasFlag(SequenceTypes.Move))
        {
            switch (MotionType)
            {
                case MotionTypes.From:
                    {
                        PreparePosition(TargetObject, MoveTransform.LocalPosition, sequence, preparedMap, resetsTime);
                        break;
                    }

                case MotionTypes.To:
                    PreparePosition(TargetObject, TargetTransform.LocalPosition, sequence, preparedMap, resetsTime);
                    break;
            }
        }

        if (HasFlag(SequenceTypes.Scale))
        {
            switch (MotionType)
            {
                case MotionTypes.From:
                    PrepareScale(TargetObject, Scale, sequence, preparedMap, resetsTime);
                    break;
                case MotionTypes.To:
                    PrepareScale(TargetObject, TargetTransform.LocalScale, sequence, preparedMap, resetsTime);
                    break;
            }
        }

        if (HasFlag(SequenceTypes.Rotate))
        {
            switch (MotionType)
            {
                case MotionTypes.From:
                    PrepareRotation(TargetObject, Rotation, sequence, preparedMap, resetsTime);
                    break;
                case MotionTypes.To:
                    PrepareRotation(TargetObject, TargetTransform.LocalRotation, sequence, preparedMap, resetsTime);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true when any of the given flags is already marked for target. An unseen target
    /// gets a None entry, so the callers' |= on the map never hits a missing key.
    /// </summary>
    private bool CheckFlags(object target, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, UIAnimSequence.PreparedFlags flags)
    {
        if (preparedMap.ContainsKey(target))
        {
            if ((preparedMap[target] & flags) != 0)
            {
                return true;
            }
        }
        else
        {
            preparedMap[target] = UIAnimSequence.PreparedFlags.None;
        }

        return false;
    }

    /// <summary>
    /// A To fade prepends nothing but still marks Alpha, so a later From step on the same component
    /// does not set its opening alpha.
    /// </summary>
    private void PrepareFade(GameObject target, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, HashSet<UIAnimSequenceStep> resetsTime)
    {
        if (target == null)
        {
            return;
        }

        var canvasGroup = target.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            if (CheckFlags(canvasGroup, preparedMap, UIAnimSequence.PreparedFlags.Alpha))
            {
                return;
            }

            if (MotionType == MotionTypes.From)
            {
                sequence.PrependCallback(() =>
                {
                    canvasGroup.alpha = Alpha;
                });
                resetsTime?.Add(this);
            }

            preparedMap[canvasGroup] |= UIAnimSequence.PreparedFlags.Alpha;
        }
        else
        {
            var graphics = IncludeChildren ? target.GetComponentsInChildren<Graphic>(true) : target.GetComponents<Graphic>();
            foreach (var graphic in graphics)
            {
                if (!CheckFlags(graphic, preparedMap, UIAnimSequence.PreparedFlags.Alpha))
                {
                    if (MotionType == MotionTypes.From)
                    {
                        sequence.PrependCallback(() =>
                        {
                            // The RGB channels are read when the callback fires, and only alpha is
                            // replaced.
                            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, Alpha);
                        });
                        resetsTime?.Add(this);
                    }

                    preparedMap[graphic] |= UIAnimSequence.PreparedFlags.Alpha;

                }
            }
        }
    }

    /// <summary>
    /// target serves only as the null check and map key. The write goes through TargetTransform,
    /// and position is captured when PreparePosition is called.
    /// </summary>
    private void PreparePosition(GameObject target, Vector3 position, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, HashSet<UIAnimSequenceStep> resetsTime)
    {
        if (target == null || CheckFlags(target, preparedMap, UIAnimSequence.PreparedFlags.Position))
        {
            return;
        }

        sequence.PrependCallback(() =>
        {
            TargetTransform.LocalPosition = position;
        });
        resetsTime?.Add(this);
        preparedMap[target] |= UIAnimSequence.PreparedFlags.Position;
    }

    private void PrepareRotation(GameObject target, Vector3 rotation, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, HashSet<UIAnimSequenceStep> resetsTime)
    {
        if (target == null || CheckFlags(target, preparedMap, UIAnimSequence.PreparedFlags.Rotation))
        {
            return;
        }

        sequence.PrependCallback(() =>
        {
            TargetTransform.LocalRotation = rotation;
        });
        resetsTime?.Add(this);
        preparedMap[target] |= UIAnimSequence.PreparedFlags.Rotation;
    }

    private void PrepareScale(GameObject target, Vector3 scale, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, HashSet<UIAnimSequenceStep> resetsTime)
    {
        if (target == null || CheckFlags(target, preparedMap, UIAnimSequence.PreparedFlags.Scale))
        {
            return;
        }

        sequence.PrependCallback(() =>
        {
            TargetTransform.LocalScale = scale;
        });
        resetsTime?.Add(this);
        preparedMap[target] |= UIAnimSequence.PreparedFlags.Scale;
    }

    private void PrepareActive(GameObject target, bool active, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, HashSet<UIAnimSequenceStep> resetsTime)
    {
        if (target == null || CheckFlags(target, preparedMap, UIAnimSequence.PreparedFlags.Active))
        {
            return;
        }

        sequence.PrependCallback(() =>
        {
            target.SetActive(active);
        });
        resetsTime?.Add(this);
        preparedMap[target] |= UIAnimSequence.PreparedFlags.Active;
    }

    /// <summary>
    /// Clears StartAlphas after restoring it, so a Fade step needs CacheStart again before DoFade.
    /// Otherwise its CanvasGroup lookup throws and its graphics are skipped. TargetTransform and
    /// the start vectors stay as they were.
    /// </summary>
    public void Reset()
    {
        TweenSubcount = 0;
        ActiveDelay = 0f;

        if (TargetTransform != null)
        {
            TargetTransform.LocalPosition = StartPosition;
            TargetTransform.LocalRotation = StartRotation;
            TargetTransform.LocalScale = StartScale;
        }

        foreach (var pair in StartAlphas)
        {
            if (pair.Key is CanvasGroup)
            {
                var canvasGroup = pair.Key as CanvasGroup;
                canvasGroup.alpha = pair.Value;
            }
            else if (pair.Key is Graphic)
            {
                var graphic = pair.Key as Graphic;
                var color = graphic.color;
                color.a = pair.Value;
                graphic.color = color;
            }
        }

        StartAlphas.Clear();
    }

    /// <summary>
    /// Must run before PrepSequence and DoSequence. The values recorded here are what Reset and the
    /// reset actions restore, and StartAlphas is filled only when Fade is set.
    /// </summary>
    public void CacheStart()
    {
        if (TargetObject == null)
        {
            return;
        }

        TweenSubcount = 0;
        ActiveDelay = 0f;

        TargetTransform = new TransformHelper(TargetObject);
        MoveTransform = new TransformHelper(MoveTarget);
        StartPosition = TargetTransform.LocalPosition;
        StartRotation = TargetTransform.LocalRotation;
        StartScale = TargetTransform.LocalScale;

        StartAlphas.Clear();
        if (HasFlag(SequenceTypes.Fade))
        {
            var canvasGroup = TargetObject.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                StartAlphas.Add(canvasGroup, canvasGroup.alpha);
            }
            else
            {
                var graphics = IncludeChildren ? TargetObject.GetComponentsInChildren<Graphic>(true) : TargetObject.GetComponents<Graphic>();
                foreach (var graphic in graphics)
                {
                    StartAlphas.Add(graphic, graphic.color.a);
                }
            }
        }
    }

    public bool UsesDuration()
    {
        return (SequenceType & DurationSequenceTypes) != 0;
    }

    /// <summary>
    /// Supplies the foldout title. Steps with no target show only their flags, and a missing
    /// required target shows a placeholder.
    /// </summary>
    private string StepName
    {
        get
        {
            if (!RequiresObject())
            {
                return SequenceType.ToString();
            }

            if (TargetObject != null)
            {
                return TargetObject.name + ": " + SequenceType;
            }
            return "MISSING TARGET";
        }
    }
}
