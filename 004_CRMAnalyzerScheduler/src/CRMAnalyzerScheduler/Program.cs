using System.ServiceProcess;

namespace CRMAnalyzerScheduler
{
    static class Program
    {
        /// <summary>
        /// The main entry point of the service: runs CRMBIScheduler under the service host
        /// (mono-service, or the Windows service control manager).
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new CRMBIScheduler() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
