/*
 * Hosts a ProtocolMonitor as a Windows service and logs start and stop to the Application event
 * log. OnStart builds the monitor from a cfg folder beside the binaries, publishes its process
 * through the static SystemProcesses.systemProcess, and runs runService on its own thread; OnStop
 * works on that same instance.
 */
using System.ComponentModel;
using System.ServiceProcess;
using Utilities;
using System.Diagnostics;
using System.Threading;

namespace ProtocolMonitorService
{
    public class ProtocolMonitorService : ServiceBase
    {
        private ProtocolMonitor monitor = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Every entry from the three write helpers uses this source and event ID 234, so only the
        /// entry type tells them apart.
        /// </summary>
        private static string sSource = "PTE DNA Monitor Service";
        private static string sLog = "Application";
        public ProtocolMonitorService()
        {
            InitializeComponent();
            if (!EventLog.SourceExists(sSource))
                EventLog.CreateEventSource(sSource, sLog);
        }
        public static void writeInfo(string sEvent)
        {
            EventLog.WriteEntry(sSource, sEvent, EventLogEntryType.Information, 234);
        }
        public static void writeWarinig(string sEvent)
        {
            EventLog.WriteEntry(sSource, sEvent, EventLogEntryType.Warning, 234);
        }
        public static void writeError(string sEvent)
        {
            EventLog.WriteEntry(sSource, sEvent, EventLogEntryType.Error, 234);
        }
        /// <summary>
        /// Example: with the assembly in C:\svc\bin, the monitor gets
        /// C:\svc\bin\..\cfg\ServiceMonitor, which is C:\svc\cfg\ServiceMonitor.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // The path resolves against the executable's folder, not the working directory.
            monitor = new ProtocolMonitor(System.IO.Path.GetDirectoryName(GetType().Assembly.Location) + "\\..\\cfg\\ServiceMonitor");
            writeInfo("PTE DNA Monitor Start");
            SystemProcesses.systemProcess = monitor.process;
            // A new foreground thread lets OnStart return to the service control manager at once.
            Thread thread = new Thread(monitor.runService);
            thread.Start();
        }
        protected override void OnStop()
        {
            monitor.canRun = false;
            monitor.shutdown();
            writeInfo("PTE DNA Monitor Stop");
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
              components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "ProtocolMonitorService";
        }
    }
}
