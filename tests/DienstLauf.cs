using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ZitateDienstV3.Tests
{
    /// <summary>
    /// Startet den gebauten Dienst unter mono-service in einem eigenen Prozess mit eigenem
    /// Temp-Ordner (TMPDIR), wartet auf das erste Zitat und beendet ihn mit kill.
    /// </summary>
    static class DienstLauf
    {
        //Gibt den Temp-Ordner des Laufs zurück; ohne zitate wird keine Zitate.txt angelegt
        public static string BisZumErstenZitat(string zitate)
        {
            string ordner = Path.Combine(Path.GetTempPath(), "ZitateTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            if (zitate != null)
            {
                File.WriteAllText(Path.Combine(ordner, "Zitate.txt"), zitate);
            }

            // Der Ausgabeordner der Tests, nicht die Schattenkopie von xunit: dort liegen Exe und NLog.config
            string exeOrdner = AppDomain.CurrentDomain.BaseDirectory;
            string lockDatei = Path.Combine(ordner, "dienst.lock");
            ProcessStartInfo info = new ProcessStartInfo("mono-service",
                "--no-daemon -d:" + exeOrdner + " -l:" + lockDatei + " ZitateDienstV3.exe");
            info.UseShellExecute = false;
            info.EnvironmentVariables["TMPDIR"] = ordner;

            using (Process dienst = Process.Start(info))
            {
                // Der erste Tick kommt eine Minute nach dem Start
                DateTime ende = DateTime.Now.AddSeconds(120);
                while (Directory.GetFiles(ordner, "qod_*.txt").Length == 0 && !dienst.HasExited && DateTime.Now < ende)
                {
                    Thread.Sleep(500);
                }
                Assert.False(dienst.HasExited, "mono-service hat sich vorzeitig beendet");
                //Dem Tick Zeit lassen, das Zitat fertig zu schreiben
                Thread.Sleep(1000);
                Process.Start("kill", File.ReadAllText(lockDatei).Trim()).WaitForExit();
                Assert.True(dienst.WaitForExit(30000), "mono-service endet nicht nach kill");
            }
            return ordner;
        }
    }
}
