/*
 * Runs the service with a quotes file holding an asterisk line and two quotes, then checks the
 * written file name, its single line and the start and stop log entries.
 */
using System.IO;
using Xunit;

namespace ZitateDienstV3.Tests
{
    public class ZitateDateiTests
    {
        [Fact]
        public void ErstesZitatStammtAusDerDateiUndDasLogZeigtStartUndStop()
        {
            string ordner = DienstLauf.BisZumErstenZitat("* Kopfzeile\nZitat eins\nZitat zwei\n");

            string[] qod = Directory.GetFiles(ordner, "qod_*.txt");
            Assert.Single(qod);
            Assert.Matches(@"qod_\d{8}_\d{6}\.txt$", qod[0]);
            // Either quote may be chosen, so only membership is asserted.
            Assert.Contains(Assert.Single(File.ReadAllLines(qod[0])), new[] { "Zitat eins", "Zitat zwei" });

            string log = File.ReadAllText(Path.Combine(ordner, "ZitateDienst.log"));
            Assert.Contains("*** Der Zitatedienst wird hoffnungsvoll gestartet ***", log);
            // The count of 2 shows the asterisk line is not read as a quote.
            Assert.Contains("*** 2 Zitate wurden eingelesen ***", log);
            Assert.Contains("*** Der Zitatedienst wird beendet***", log);
        }
    }
}
