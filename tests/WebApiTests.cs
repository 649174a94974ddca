/*
 * Runs WebApi against a local Python server started from the stubs folder, whose address goes into
 * SERVER_IP and whose printed output is searched for posted log lines. The tests change the shared
 * MachineInfo state before calling WebApi, because trial counts and log lines depend on its
 * values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Models;
using Common.Utils;
using Xunit;

namespace Tests
{
    public class VendorSite : IDisposable
    {
        /// <summary>
        /// Four levels up from the test binaries' folder, where vendor_site.py, price.txt and the
        /// stub programs are kept.
        /// </summary>
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        private readonly List<string> lines = new List<string>();
        private readonly Process server;

        public VendorSite()
        {
            // Binding to port 0 makes the system pick a free port, which is released again so the
            // Python server can take it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("python3", String.Format("{0}/vendor_site.py {1}", Stubs, port)) { UseShellExecute = false, RedirectStandardOutput = true });
            // Output lines arrive on another thread, hence the lock shared with WaitFor.
            server.OutputDataReceived += (sender, e) => { lock (lines) lines.Add(e.Data ?? ""); };
            server.BeginOutputReadLine();
            // Startup waits for the server to print "listening" before any test sends a request.
            WaitFor("listening");
            Environment.SetEnvironmentVariable("SERVER_IP", String.Format("http://127.0.0.1:{0}/", port));
        }

        /// <summary>
        /// Checks the collected output every 100 ms, up to 100 times (about 10 s), and returns the
        /// first line containing part, or null if none appears in time.
        /// </summary>
        public string WaitFor(string part)
        {
            string found = null;
            for (int i = 0; i < 100 && found == null; i++)
            {
                Thread.Sleep(100);
                lock (lines)
                {
                    found = lines.Find(line => line.Contains(part));
                }
            }
            return found;
        }

        public void Dispose()
        {
            server.Kill();
        }
    }

    /// <summary>
    /// One VendorSite is shared by all tests in this class, and xUnit runs them one after another,
    /// so MachineInfo changes made by one test are still there in the next.
    /// </summary>
    public class WebApiTests : IClassFixture<VendorSite>
    {
        private readonly VendorSite site;

        public WebApiTests(VendorSite site)
        {
            this.site = site;
        }

        [Fact]
        public void PriceIsTheDataFilesTextFromGB2312()
        {
            // The expected text is price.txt read with File.ReadAllText's default decoding;
            // GetPrice must turn the server's reply into the same string.
            Assert.Equal(File.ReadAllText(Path.Combine(VendorSite.Stubs, "price.txt")), WebApi.GetPrice());
        }

        [Fact]
        public void RegistrationIsRefused()
        {
            Assert.False(WebApi.CheckReg());
            Assert.False(WebApi.DoReg("ANY-SERIAL-123", "reg"));
        }

        [Fact]
        public void TrialCountGrowsForOneMachineCodeAndStartsAgainForAnother()
        {
            // The server counts per machine code, so a code not used before starts at "1" and each
            // call adds one.
            MachineInfo.MachineCode = "TRY-A";
            Assert.Equal("1", WebApi.CheckTryNum());
            Assert.Equal("2", WebApi.CheckTryNum());
            MachineInfo.MachineCode = "TRY-B";
            Assert.Equal("1", WebApi.CheckTryNum());
        }

        [Fact]
        public void LogsArriveEscapedWithMachineInfoAfterEarlierLogs()
        {
            MachineInfo.IsReg = true;
            MachineInfo.MachineCode = "LOG-CODE";
            WebApi.PostInfoLog("earlier");
            WebApi.PostErrorLog("earlier", "first");
            WebApi.PostInfoLog("open & play");
            WebApi.PostErrorLog("convert", "a&b=c d");

            // The matching server line ends with the OS version followed by isReg and mCode, taken
            // from MachineInfo when the log was posted; "&" and spaces stay as given.
            Assert.EndsWith("isReg=True mCode=LOG-CODE", site.WaitFor("log func=open & play OSVersion="));
            Assert.EndsWith("isReg=True mCode=LOG-CODE", site.WaitFor("log func=convert error=a&b=c d OSVersion="));
        }
    }
}
