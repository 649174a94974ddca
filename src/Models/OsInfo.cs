/*
 * Gives the operating system name and version as one string from the runtime.
 */
using System;

namespace Common.Models
{
    public static class OsInfo
    {
        public static string GetOSystem()
        {
            return Environment.OSVersion.VersionString;
        }
    }
}
