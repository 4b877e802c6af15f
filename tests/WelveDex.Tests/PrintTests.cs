using System.Drawing.Printing;
using WelveDex.Helpers;
using Xunit;

namespace WelveDex.Tests
{
    public class PrintTests
    {
        // Printer paper sizes come in hundredths of an inch: A4 is 827 by 1169, about 210 by 297 mm.
        [Fact]
        public void PaperSizeInHundredthsOfAnInchBecomesMillimetres()
        {
            var a4 = new PaperSize("A4", 827, 1169);

            Assert.Equal(210.06, PrintHelper.HundredthsToMillimeters(a4.Width), 2);
            Assert.Equal(296.93, PrintHelper.HundredthsToMillimeters(a4.Height), 2);
        }
    }
}
