/*
 * Windows service wrapper that logs its start and stop through NLog. On start, it creates a
 * ZitateServer and calls its Start, which reads the quotes and begins the minute timer. The logger
 * is created only in OnStart and reused in OnStop, so OnStop depends on OnStart having run first.
 */
using NLog;
using System.ComponentModel;
using System.ServiceProcess;

namespace ZitateDienstV3
{
    public class ZitateDienst : ServiceBase
    {
        Logger logMan;
        string logMsg;
        ZitateServer zitateServer;
        private IContainer components = null;

        public ZitateDienst()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            logMan = LogManager.GetCurrentClassLogger();
            logMsg = "*** Der Zitatedienst wird hoffnungsvoll gestartet ***";
            logMan.Info(logMsg);

            //Start in Instanz erstellen
            zitateServer = new ZitateServer();
            //Einlesen der Zitate und Starten des Timers
            zitateServer.Start();
        }

        protected override void OnStop()
        {
            logMsg = "*** Der Zitatedienst wird beendet***";
            logMan.Info(logMsg);
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not when the object is
            // finalized.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
