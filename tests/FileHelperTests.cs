/*
 * Checks that CountSize shows a byte count to two decimals in B, K, M or G steps of 1024, and that
 * GetFileFormatSize does the same for a file.
 */
using System.IO;
using Common.Utils;
using Xunit;

namespace Tests
{
    public class FileHelperTests
    {
        [Fact]
        public void SizeIsTextInBKMOrG()
        {
            Assert.Equal("12.00 B", FileHelper.CountSize(12));
            Assert.Equal("1.50 K", FileHelper.CountSize(1536));
            Assert.Equal("3.00 M", FileHelper.CountSize(3L * 1048576));
            Assert.Equal("5.00 G", FileHelper.CountSize(5L * 1073741824));

            string path = Path.GetTempFileName();
            // 2048 bytes, so 2048 / 1024 gives "2.00 K".
            File.WriteAllBytes(path, new byte[2048]);
            Assert.Equal("2.00 K", FileHelper.GetFileFormatSize(path));
            File.Delete(path);
        }
    }
}
