using System;
using System.Text;

namespace SELNOMEX.InitFirebase
{
    public static class FirebaseUtils
    {
        /// <summary>
        /// Builds the outer message, then adds each inner exception on its own line, plus one level
        /// of that exception's own inner message. For example: "Outer\nInnerA Exc: Cause".
        /// </summary>
        public static string GetFullErrorMessage(this AggregateException exception)
        {
            var builder = new StringBuilder(exception.Message);
            if (exception.InnerExceptions.Count > 0)
            {
                foreach (var innerException in exception.InnerExceptions)
                {
                    builder.Append("\n" + innerException.Message);
                    if (innerException.InnerException != null)
                    {
                        builder.Append(" Exc: " + innerException.InnerException.Message);
                    }
                }
            }

            return builder.ToString();
        }
    }
}
