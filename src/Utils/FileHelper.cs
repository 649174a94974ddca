/*
 * Turns a byte count into text with two decimals and a unit letter, either from a number directly
 * or from the length of a file opened for reading.
 */
using System;
using System.IO;

namespace Common.Utils
{
    public static class FileHelper
    {
        public static string GetFileFormatSize(string fileFullPath)
        {
            // FileShare.ReadWrite lets a file that another process still has open for writing be
            // measured; a missing file throws.
            using (FileStream fs = File.Open(fileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return CountSize(fs.Length);
            }
        }


        public static String CountSize(Int64 Size)
        {
            String m_strSize = "";
            // Units step by 1024: 500 gives "500.00 B" and 1536 gives "1.50 K"; negative sizes
            // land in the byte branch.
            if (Size < 1024.00)
                m_strSize = Size.ToString("F2") + " B";
            else if (Size >= 1024.00 && Size < 1048576)
                m_strSize = (Size / 1024.00).ToString("F2") + " K";
            else if (Size >= 1048576 && Size < 1073741824)
                m_strSize = (Size / 1024.00 / 1024.00).ToString("F2") + " M";
            else if (Size >= 1073741824)
                m_strSize = (Size / 1024.00 / 1024.00 / 1024.00).ToString("F2") + " G";
            return m_strSize;
        }
    }
}
