/*
 * Runs the service with no quotes file in its temp folder and expects the fallback quote, a logged
 * read error and exactly one quote read.
 */
using System.IO;
using Xunit;

namespace ZitateDienstV3.Tests
{
    public class ErsatzZitatTests
    {
        [Fact]
        public void OhneZitateDateiStartetDerDienstMitDemErsatzzitat()
        {
            string ordner = DienstLauf.BisZumErstenZitat(null);

            // Assert.Single returns the only match and fails if the first tick wrote no file or
            // several.
            string qod = Assert.Single(Directory.GetFiles(ordner, "qod_*.txt"));
            Assert.Equal(new[] { "Ohne Moos nichts loos" }, File.ReadAllLines(qod));

            string log = File.ReadAllText(Path.Combine(ordner, "ZitateDienst.log"));
            Assert.Contains("!!! Fehler beim Einlesen von", log);
            Assert.Contains("*** 1 Zitate wurden eingelesen ***", log);
        }
    }
}
