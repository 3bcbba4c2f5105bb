/*
 * Runs a coroutine that waits, checking once per frame, until the status leaves Running. Complete
 * stores a callback and marks the task completed; Cancel marks it cancelled. Only completion
 * invokes the callback. Afterward the watcher resets, so Start can run it again. Complete and
 * Cancel do nothing unless a watch is in progress.
 */
using System.Collections;
using SELNOMEX.InitFirebase.Implementation;
using SELNOMEX.Utils;
using SELNOMEX.Utils.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace SELNOMEX.InitFirebase.API
{
    public class FirebaseTaskWatcher
    {
        private FirebaseTaskStatus status;
        private event UnityAction OnComplete;
        [PublicAPI] public bool IsRunning => watchingCoroutine != null;

        private Coroutine watchingCoroutine;

        [PublicAPI]
        public void Start()
        {
            if (!IsRunning)
            {
                watchingCoroutine = CoroutineManager.StartCoroutine(WatchTaskStatus());
            }
        }

        [PublicAPI]
        public void Complete(UnityAction completeCallback)
        {
            if (IsRunning)
            {
                // Assignment replaces any callback stored earlier rather than adding to it.
                OnComplete = completeCallback;

                status = FirebaseTaskStatus.Completed;
            }
        }

        [PublicAPI]
        public void Cancel()
        {
            if (IsRunning)
            {
                status = FirebaseTaskStatus.Cancelled;
            }
        }

        private IEnumerator WatchTaskStatus()
        {
            status = FirebaseTaskStatus.Running;

            // The callback fires on a later frame, not inside the Complete call.
            yield return new WaitUntil(() => status != FirebaseTaskStatus.Running);

            if (status == FirebaseTaskStatus.Completed)
            {
                OnComplete.Dispatch();
            }

            // Clearing the coroutine makes IsRunning false, which lets Start launch a new watch.
            watchingCoroutine = null;
            status = FirebaseTaskStatus.Unknown;
        }
    }
}
