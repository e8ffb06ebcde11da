/*
 * Stand-in for the host program's logger (BrarozaCommon.Util); the host program is not rebuilt.
 * Writes each line to the trace listeners with its time.
 */
using System;
using System.Diagnostics;

namespace BrarozaCommon
{
    public static class Util
    {
        public static void Log(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message);
        }
    }
}
