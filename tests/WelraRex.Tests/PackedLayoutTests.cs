using System.Runtime.InteropServices;
using Xunit;

namespace WelraRex.Tests
{
    /// <summary>
    /// The native library reads and writes these structs byte for byte, so their packed sizes and
    /// offsets must stay as the module's API lays them out.
    /// </summary>
    public class PackedLayoutTests
    {
        [Fact]
        public void BasicSetParams_IsNineBytesWithRespDelayUnaligned()
        {
            Assert.Equal(9, Marshal.SizeOf<GALTARIA_Class2.BasicSetParams>());
            Assert.Equal(5, (int)Marshal.OffsetOf<GALTARIA_Class2.BasicSetParams>("usMBRespDlyT"));
            Assert.Equal(7, (int)Marshal.OffsetOf<GALTARIA_Class2.BasicSetParams>("usGapTime"));
        }

        [Fact]
        public void BasicSetParamsMTCP_IsTwentyBytes()
        {
            Assert.Equal(20, Marshal.SizeOf<GALTARIA_Class2.BasicSetParamsMTCP>());
            Assert.Equal(18, (int)Marshal.OffsetOf<GALTARIA_Class2.BasicSetParamsMTCP>("usGapTime"));
        }

        [Fact]
        public void SearchRespEth_IsThirtyTwoBytes()
        {
            Assert.Equal(32, Marshal.SizeOf<GALTARIA_Class2.SearchRespEth>());
            Assert.Equal(31, (int)Marshal.OffsetOf<GALTARIA_Class2.SearchRespEth>("ucModIndex"));
        }
    }
}
