/*
 * Builds a machine code by joining the processor ID read through WMI with the volume serial number
 * of drive C:.
 */
using System.Management;

namespace Common.Utils
{
    public class MachineCodeHelper
    {

        public static string GetMachineCode()
        {
            // Trim only strips outer whitespace, such as the single space GetCpuInfo returns when
            // no processor is listed.
            return (GetCpuInfo()+GetHDid()).Trim();
        }


        //获取CPU的信息
        public static string GetCpuInfo()
        {
            string cpuInfo = " ";
            using (ManagementClass managementClass = new ManagementClass("Win32_Processor"))
            {
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

                // With several processors each pass overwrites cpuInfo, so the last instance's
                // ProcessorId wins.
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    cpuInfo = managementObject.Properties["ProcessorId"].Value.ToString();
                    managementObject.Dispose();
                }
            }
            return cpuInfo;
        }

        //获取硬盘ID 
        public static string GetHDid()
        {
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            // Get loads the instance's properties from WMI before the serial number is read.
            disk.Get();
            return disk.GetPropertyValue("VolumeSerialNumber").ToString();
        }
    }
    
}
