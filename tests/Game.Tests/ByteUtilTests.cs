/*
 * Checks ByteUtil's big-endian conversions between numbers and bytes, both ways.
 */
using Proto;
using Xunit;

namespace Game.Tests
{
    public class ByteUtilTests
    {
        [Fact]
        public void Number2BytesWritesBigEndianAndKeepsTheLowBytes()
        {
            Assert.Equal(new byte[] { 0x01, 0x2C }, ByteUtil.Number2Bytes(300, 2));
            // 70000 is 0x011170; with a width of 2 the high 0x01 is dropped.
            Assert.Equal(new byte[] { 0x11, 0x70 }, ByteUtil.Number2Bytes(70000, 2));
        }

        [Fact]
        public void Byte2IntReadsBigEndian()
        {
            // 1 * 256 + 2 = 258.
            Assert.Equal(258, ByteUtil.Byte2Int(new byte[] { 1, 2 }));
            Assert.Equal(70000, ByteUtil.Byte2Int(new byte[] { 0x01, 0x11, 0x70 }));
        }
    }
}
