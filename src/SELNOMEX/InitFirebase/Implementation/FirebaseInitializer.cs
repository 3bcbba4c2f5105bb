/*
 * Runs Firebase's dependency check and records its outcome in IsInitialized and the two events.
 * Init starts the watcher, and the check's continuation hands OnChecked to the watcher's Complete,
 * so the outcome is handled through the watcher. Success sets IsInitialized. A fault or any status
 * other than Available leaves it false, so that guard does not stop a later Init.
 */
using System.Threading.Tasks;
using Firebase;
using SELNOMEX.InitFirebase.API;
using UnityEngine;
using UnityEngine.Events;

namespace SELNOMEX.InitFirebase.Implementation
{
    /// <summary>
    /// Checks Firebase's dependencies once and reports the result on the main thread.
    /// </summary>
    public class FirebaseInitializer : IFirebaseInitializer
    {
        public bool IsInitialized { get; private set; }
        public event UnityAction OnInitializationSuccess;
        public event UnityAction OnInitializationFailure;

        private readonly FirebaseTaskWatcher watcher = new FirebaseTaskWatcher();

        /// <summary>
        /// Does nothing while a check runs or after one succeeded.
        /// </summary>
        public void Init()
        {
            if (IsInitialized || watcher.IsRunning)
                return;

            watcher.Start();
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(
                task => watcher.Complete(() => OnChecked(task)),
                TaskContinuationOptions.ExecuteSynchronously);
        }

        private void OnChecked(Task<DependencyStatus> task)
        {
            if (task.IsFaulted)
            {
                Debug.LogError($"[Firebase] Init failed: {task.Exception.GetFullErrorMessage()}");
            }
            else if (task.Result == DependencyStatus.Available)
            {
                // Set before the event so that handlers already see true, and an Init they call
                // returns at once.
                IsInitialized = true;
                OnInitializationSuccess?.Invoke();
                return;
            }

            OnInitializationFailure?.Invoke();
        }
    }
}
