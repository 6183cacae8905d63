using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using NLog;

namespace ZitateDienstV3
{
    public class ZitateServer
    {
        Logger logMan;
        string logMsg;
        Timer tmr;

        //Pfad der Ausgabedatei, in die das zufällige Zitat geschrieben wird
        string qodPfad;

        //Eingelesene Zitate, aus denen der Timer auswählt
        List<string> zitate;

        //Zitate aus der Datei holen, bei Fehlern ein Ersatzzitat verwenden - in Start aufgerufen
        private List<string> HoleZitate()
        {
            List<string> zitate = new List<string>();
            // Reads the machine-level temp variable, not the user's, so the input and output
            // folder is the same whatever account the service runs as; where the host has no
            // machine environment (Mono off Windows), the system temp folder (TMPDIR) is used.
            string zitatePfad = Path.Combine(Environment.GetEnvironmentVariable("temp", EnvironmentVariableTarget.Machine) ?? Path.GetTempPath(),
                                            "Zitate.txt");

            try
            {
                using (StreamReader sr = new StreamReader(zitatePfad))
                {
                    while (!(sr.EndOfStream))
                    {
                        string line = sr.ReadLine();

                        // "*" flag am Anfang nicht lesen
                        if (!line.StartsWith("*"))
                        {
                            zitate.Add(line);
                        }
                    }
                }
            }

            //falls Fehler beim Auslesen auftreten
            catch (SystemException e)
            {
                logMsg = "!!! Fehler beim Einlesen von " + zitatePfad + " " + e.Message + " !!!";
                logMan.Error(e, logMsg);

                // A failed read still leaves at least one quote, so the timer never picks from an
                // empty list for this reason; lines read before the failure are kept.
                zitate.Add("Ohne Moos nichts loos");
            }

            //leere Datei oder nur "*"-Zeilen: ebenfalls das Ersatzzitat verwenden
            if (zitate.Count == 0)
            {
                zitate.Add("Ohne Moos nichts loos");
            }
            return zitate;
        }

        public void Start()
        {
            // Must be assigned before HoleZitate runs, because its error branch logs through this
            // field.
            logMan = LogManager.GetCurrentClassLogger();
            zitate = HoleZitate();
            logMsg = string.Format("*** {0} Zitate wurden eingelesen ***", zitate.Count);
            logMan.Info(logMsg);

            //Timer setzen
            tmr = new Timer();
            // 60000 ms is one minute; the first quote is written one minute after Start, not
            // immediately.
            tmr.Interval = 60000; // in Millisekunden

            //Ereignisorientiere Programmierung - Code den wir dem Timer übergeben
            //Werte mit zufallszahlen generieren und anschließend ins TXT File schreiben
            tmr.Elapsed += (sender, e) =>
            {
                try
                {
                    logMsg = "*** Das nächste Zitat wird um " + DateTime.Now.ToString("ddMMyyyy_HHmm:ss") + " generiert ***";
                    logMan.Info(logMsg);

                    Random rnd = new Random();
                    //Zufallzzahl zwischen 0 und [anzahl einträge-1]
                    int zufallsZahl = rnd.Next(zitate.Count);

                    // The file name has second resolution, e.g. qod_05032024_143007.txt, so each
                    // tick creates a new file instead of overwriting.
                    qodPfad = Path.Combine(Environment.GetEnvironmentVariable("temp", EnvironmentVariableTarget.Machine) ?? Path.GetTempPath(),
                                            "qod_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".txt");

                    using (StreamWriter sw = new StreamWriter(qodPfad))
                    {
                        sw.WriteLine(zitate[zufallsZahl]);
                    }
                }

                //bei Fehler
                catch (SystemException ex)
                {
                    logMsg = "!!! Fehler " + ex.Message + " !!!";
                    logMan.Error(ex, logMsg);
                }
            };
            tmr.Start();
        }
    }
}
