/*
 * Checks that OpenURL and StartQQTalk pass their links on unchanged, by putting the stubs folder
 * first on PATH so a program found there writes each link it gets to the file named by
 * IEXPLORE_LOG.
 */
using System;
using System.IO;
using System.Threading;
using Common.Utils;
using Xunit;

namespace Tests
{
    public class LinkHandersTests
    {
        [Fact]
        public void LinksReachTheBrowserAsWritten()
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", log);
            Environment.SetEnvironmentVariable("PATH", VendorSite.Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            LinkHanders.OpenURL("http://127.0.0.1/help?a=1&b=2");
            LinkHanders.StartQQTalk();

            string[] links = new string[0];
            // Polls the log every 100 ms, up to 100 times, until two lines are there, since the
            // links may be written after the calls return.
            for (int i = 0; i < 100 && links.Length < 2; i++)
            {
                Thread.Sleep(100);
                links = File.ReadAllLines(log);
            }
            Assert.Contains("http://127.0.0.1/help?a=1&b=2", links);
            // The chat link must arrive with its "&amp;" entities intact, not turned into "&".
            Assert.Contains("tencent://message/?uin=10000000&amp;Site=示例工作室&amp;Menu=yes", links);
        }
    }
}
