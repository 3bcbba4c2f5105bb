/*
 * Builds one reusable DOTween sequence from a list of animation steps on a UI object and plays it
 * on start, enable, click or a tagged trigger. The first start caches each step's starting state.
 * It then lets every step prepare and add its tweens, sharing one prepared map. Each step's
 * callbacks are then placed at a time offset worked out from grouped step lengths. Later starts
 * restart the kept tween instead of rebuilding it, and Reset kills it and clears cached state so
 * the next start rebuilds.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public class UIAnimSequence : MonoBehaviour, IPointerClickHandler {
    [FoldoutGroup("Settings")] public bool DisableOnComplete;
    [FoldoutGroup("Settings")] public LoopType LoopType;

    [FoldoutGroup("Settings")]
    public ActivationStyles ActivationStyle = ActivationStyles.OnEnable;
    [FoldoutGroup("Settings")] public bool ActivateOnBegin = true;

    [FoldoutGroup("Settings")] public bool AllowPlaybackRetrigger = true;
    [FoldoutGroup("Settings")] public int Loops = 1;
    [FoldoutGroup("Settings")] public float Delay = 0.0f;
    [FoldoutGroup("Settings")] public SequenceEvents Events = new SequenceEvents();

    [FoldoutGroup("Settings")] public UpdateType UpdateType = UpdateType.Normal;
    [FoldoutGroup("Settings")] public bool IsIndependentUpdate = false;

    public string SequenceTag = string.Empty;
    public List<UIAnimSequenceStep> Steps = new List<UIAnimSequenceStep>();
    public Sequence Sequence { get; private set; }

    private Dictionary<System.Object, PreparedFlags> preparedMap = new Dictionary<System.Object, PreparedFlags>();
    private bool isCached;

    /// <summary>
    /// Calls every UIAnimSequence on the object with the tag; those whose SequenceTag differs do
    /// nothing.
    /// </summary>
    public static void OnTriggerSequence(GameObject gameObject, string tag) {
        var seqs = gameObject.GetComponents<UIAnimSequence>();
        foreach (var seq in seqs) {
            seq.OnTriggerSequence(tag);
        }
    }

    /// <summary>
    /// The flag makes steps record their start state once, before any tween moves them, until Reset
    /// clears it.
    /// </summary>
    public void Cache() {
        if (isCached) {
            return;
        }

        Steps.ForEach(step => { step.CacheStart(); });

        isCached = true;
    }

    protected void Start() {
        Cache();

        if (ActivationStyle == ActivationStyles.OnStart) {
            StartSequence(null);
        }
    }

    /// <summary>
    /// Returns only the components that actually started: their tag matched the given one (empty by
    /// default) and the retrigger rule did not block them.
    /// </summary>
    public static List<UIAnimSequence> PlaySequence(GameObject gameObject, string sequenceTag = "") {
        var sequences = gameObject.GetComponents<UIAnimSequence>();
        var playedSequences = new List<UIAnimSequence>();
        
        foreach (var sequence in sequences) {
            if (sequence.OnTriggerSequence(sequenceTag) != null) {
                playedSequences.Add(item: sequence);
            }
        }

        return playedSequences;
    }

    protected void OnEnable() {
        Cache();

        if (ActivationStyle == ActivationStyles.OnEnable) {
            StartSequence(null);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (ActivationStyle != ActivationStyles.OnClick) {
            return;
        }

        StartSequence(null);
    }

    /// <summary>
    /// Builds or restarts the tween, then holds it. In play mode it is paused; in the editor it
    /// jumps to its end without callbacks. With deactivateAfter true the object is left inactive.
    /// </summary>
    public void PreloadSequence(bool deactivateAfter = true) {
        StartSequence(null);

        if (Application.isPlaying)
            Sequence.Pause();
        else
            Sequence.Complete(false);

        gameObject.SetActive(!deactivateAfter);
    }

    public Sequence OnTriggerSequence(string tag) {
        if (SequenceTag == tag) {
            return StartSequence(null);
        }

        return null;
    }

    /// <summary>
    /// The set argument is not passed on; the start always receives null.
    /// </summary>
    public Sequence OnTriggerSequence(HashSet<UIAnimSequenceStep> resetsTime = null) {
        return StartSequence(null);
    }

    public UIAnimSequenceYieldInstruction PlayYieldable() {
        return new UIAnimSequenceYieldInstruction(StartSequence(null));
    }

    public Sequence StartSeq() {
        return StartSequence(null);
    }

    private Sequence StartSequence(HashSet<UIAnimSequenceStep> resetsTime) {
        Cache();
        // Unity's overloaded equality reports a destroyed component as null, so a destroyed
        // sequence returns null here.
        if (this == null) {
            return null;
        }

        // With retrigger off, a call while playing returns null and leaves the running tween
        // untouched.
        if (!AllowPlaybackRetrigger && this.Sequence != null && this.Sequence.IsPlaying()) {
            return null;
        }

        // A running tween is first completed with callbacks, so its complete event fires before
        // the restart, and before the object is activated, since that event may deactivate it.
        if (this.Sequence != null && this.Sequence.IsPlaying()) {
            this.Sequence.Complete(true);
        }

        if (ActivateOnBegin && !gameObject.activeSelf) {
            gameObject.SetActive(true);
        }

        // A built tween is reused.
        if (this.Sequence != null) {
            this.Sequence.Restart();
        }
        else {
            // Turning auto-kill off keeps the tween alive after completion, so Restart can reuse
            // it.
            this.Sequence = DOTween.Sequence().SetAutoKill(false);

            if (DisableOnComplete) {
                // Registered only while building, so it is added once per build; a rebuild after
                // Reset adds it again.
                Events.OnSequenceComplete.AddListener(() => gameObject.SetActive(false));
            }

            for (int i = 0; i < Steps.Count; i++) {
                var step = Steps[i];

                step.PrepSequence(Sequence, preparedMap, resetsTime);
                step.DoSequence(Sequence);
            }

            // A step whose Flow is End starts a new group. Each step's callbacks are offset by the
            // summed lengths of all earlier groups.
            int groupStart = 0;
            var maxEnd = 0f;

            for (int i = 0; i < Steps.Count; i++) {
                var step = Steps[i];

                if (i > 0 && step.Flow == FlowTypes.End)
                {
                    var groupLength = 0f;

                    // A group's length is the largest Delay plus Duration times loops among its
                    // steps. Example: step 0 has delay 0.5, duration 1 and 3 loops, ending at 3.5;
                    // step 1 has delay 0 and duration 2, ending at 2. If step 2 is End, maxEnd
                    // becomes 3.5.
                    for (int j = groupStart; j < i; j++) {
                        var checkStep = Steps[j];

                        var stepEnd = checkStep.Delay;

                        if (checkStep.UsesDuration()) {
                            // The loop count is raised to at least 1, so a count of zero or below
                            // counts as one pass. Without loop settings a step also counts as one
                            // pass.
                            var loops = checkStep.Loop && checkStep.LoopSettings != null ? Mathf.Max(1, checkStep.LoopSettings.LoopCount) : 1;
                            var stepOffset = checkStep.Duration * loops;

                            stepEnd += stepOffset;
                        }

                        if (stepEnd > groupLength) {
                            groupLength = stepEnd;
                        }
                    }

                    maxEnd += groupLength;
                    groupStart = i;
                }

                // Steps before the first End step get offset 0.
                step.DoCallbacks(Sequence, maxEnd);
            }

            Sequence.SetLoops(Loops, LoopType);
            Sequence.SetDelay(Delay);
            Sequence.SetUpdate(UpdateType, IsIndependentUpdate);

            Sequence.OnStart(() => Events.OnSequenceStart.Invoke());
            Sequence.OnComplete(() => Events.OnSequenceComplete.Invoke());

            // In the editor the tween is not played, only set to position 0 for preview.
            if (Application.isPlaying)
                Sequence.Play();
            else
                Sequence.fullPosition = 0;
        }

        return this.Sequence;
    }

    /// <summary>
    /// Does nothing until the tween has been built by a start.
    /// </summary>
    public void SetPosition(float position) {
        if (Sequence == null) {
            return;
        }

        Sequence.fullPosition = position;
    }

    public bool IsPlaying() {
        return this.Sequence != null && this.Sequence.IsPlaying();
    }

    /// <summary>
    /// With callbacks the complete event fires, which also deactivates the object when
    /// DisableOnComplete was set at build time.
    /// </summary>
    public void Skip(bool withCallbacks = true) {
        if (this.Sequence == null) {
            return;
        }

        this.Sequence.Complete(withCallbacks);
    }

    public void Reset() {
        if (this.Sequence == null) {
            return;
        }

        // Killing and dropping the tween and the prepared map forces the next start to re-cache
        // the steps and rebuild the whole timeline.
        this.Sequence.Kill();
        this.Sequence = null;
        this.preparedMap = new Dictionary<System.Object, PreparedFlags>();

        Steps.ForEach(s => s.Reset());

        isCached = false;
    }

    [Serializable]
    public class SequenceEvents {
        public UnityEvent OnSequenceStart;
        public UnityEvent OnSequenceComplete;
    }

    public enum ActivationStyles {
        OnStart,
        OnEnable,
        OnClick,
        None,
    }

    /// <summary>
    /// Values combine bitwise, so one map entry can mark several prepared properties; for example
    /// Position and Alpha together give 17.
    /// </summary>
    [Flags]
    public enum PreparedFlags {
        None = 0,
        Position = 1,
        Rotation = 2,
        Scale = 4,
        Active = 8,
        Alpha = 16,
    }
}
