/*
 * Possible states of a Firebase task being watched, including a cancelled end.
 */
namespace SELNOMEX.InitFirebase.Implementation
{
    public enum FirebaseTaskStatus
    {
        Unknown,
        Running,
        Completed,
        Cancelled
    }
}
