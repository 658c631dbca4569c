using FA.Global;
using Xunit;

namespace tests
{
    public class PrintTests
    {
        [Fact]
        public void Num2Words_reads_amounts_in_Vietnamese_and_English()
        {
            string lan = Public.M_LAN;
            try
            {
                Public.M_LAN = "V";
                Assert.Equal("Một triệu hai trăm năm mươi nghìn đồng", reportlib.Num2Words(1250000m));
                Assert.Equal("Mười lăm đồng", reportlib.Num2Words(15));
                Assert.Equal("Hai mươi mốt đồng", reportlib.Num2Words(21));
                Assert.Equal("Mười một đồng", reportlib.Num2Words(11));
                Assert.Equal("Một trăm linh năm đồng", reportlib.Num2Words(105));
                Assert.Equal("Hai triệu không trăm linh năm nghìn đồng", reportlib.Num2Words(2005000));
                Assert.Equal("Một tỷ không trăm mười triệu đồng", reportlib.Num2Words(1010000000));
                Assert.Equal("Không đồng", reportlib.Num2Words(null));
                Public.M_LAN = "E";
                Assert.Equal("One million two hundred fifty thousand dong", reportlib.Num2Words(1250000m));
                Assert.Equal("Twenty-one point zero five dong", reportlib.Num2Words(21.05m));
            }
            finally
            {
                Public.M_LAN = lan;
            }
        }
    }
}
