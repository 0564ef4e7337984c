using System.Diagnostics;

namespace Utilities
{
    /// <summary>
    /// Holds the process of the program that the service monitors.
    /// </summary>
    public static class SystemProcesses
    {
        public static Process systemProcess;
    }
}
