/*
 * Checks that the machine code is non-empty, is the CPU id followed by the disk id, and comes out
 * the same on a second call.
 */
using Common.Utils;
using Xunit;

namespace Tests
{
    public class MachineCodeHelperTests
    {
        [Fact]
        public void MachineCodeIsCpuThenDiskAndStaysTheSame()
        {
            string code = MachineCodeHelper.GetMachineCode();
            Assert.NotEqual("", code);
            Assert.Equal(MachineCodeHelper.GetCpuInfo() + MachineCodeHelper.GetHDid(), code);
            Assert.Equal(code, MachineCodeHelper.GetMachineCode());
        }
    }
}
