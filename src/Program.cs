/*
 * Process entry point that hands one ZitateDienst instance to ServiceBase.Run, which lets the
 * Windows service control manager drive its start and stop callbacks.
 */
using System.ServiceProcess;

namespace ZitateDienstV3
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new ZitateDienst()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
