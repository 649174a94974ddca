/*
 * Process-wide static state: a settable machine code and registration flag, plus a fixed version
 * string.
 */
namespace Common.Models
{
    public static class MachineInfo
    {
        public static string MachineCode { get; set; }

        public static bool IsReg { get; set; }

        public static string Version
        {
            get
            {
                return "8.9.1";
            }
        }

        /// <summary>
        /// Removes every dot, so "8.9.1" becomes "891".
        /// </summary>
        public static string FormatVersion
        {
            get
            {
                return Version.Replace(".", "");
            }
        }
    }
}
