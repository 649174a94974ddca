/*
 * Starts iexplore.exe with either a fixed link or a caller-supplied URL, and never waits for or
 * checks the launched process.
 */
using System;
using System.Diagnostics;

namespace Common.Utils
{
    public class LinkHanders
    {
        public static void StartQQTalk()
        {
            string qqlink = "tencent://message/?uin=10000000&amp;Site=示例工作室&amp;Menu=yes";

            Process.Start("iexplore.exe", qqlink);
        }

        public static void OpenURL(String url)
        {
            Process.Start("iexplore.exe", url);
        }

    }
}
