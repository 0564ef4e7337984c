/*
 * Entry point: registers one ProtocolMonitorService with the service control manager;
 * ServiceBase.Run blocks until it stops.
 */
using System.ServiceProcess;

namespace ProtocolMonitorService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ProtocolMonitorService()
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
