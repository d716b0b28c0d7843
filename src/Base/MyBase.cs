using System.Diagnostics;

namespace LorsaNo.Base
{
    /// <summary>
    /// Writes to the trace listeners that DebugDfn.StartDebugObj added.
    /// </summary>
    public class MyBase
    {
        /// <summary>
        /// Flushed at once, so the trace file holds every line even if the program stops.
        /// </summary>
        public static void TraceWriteLine(string str)
        {
            Trace.WriteLine(str);
            Trace.Flush();
        }
    }
}
