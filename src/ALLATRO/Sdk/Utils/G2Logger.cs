/*
 * Logging helpers whose calls the compiler removes unless DEBUG_ENABLE is defined; the
 * two-argument overload writes nothing.
 */
using System.Diagnostics;
using UnityEngine;

namespace ALLATRO.Sdk.Utils
{
    public class G2Logger
    {
        [Conditional("DEBUG_ENABLE")]
        public static void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        [Conditional("DEBUG_ENABLE")]
        public static void Log(string title, string message)
        {
            
        }
    }
}
