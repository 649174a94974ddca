/*
 * Talks to a remote server with HTTP GET requests. Two methods report usage or errors without
 * waiting, and four others block until the reply arrives, then return it as a boolean or as text.
 * Each URL is the server base plus a page name. Every request except GetPrice carries
 * MachineInfo.MachineCode, so that value should be set first. Caller strings are escaped, and null
 * becomes empty.
 */
using System;
using System.Text;
using System.Net;
using Common.Models;

namespace Common.Utils
{
    public class WebApi
    {
        /// <summary>
        /// Read once, when the class is first used. Page names are appended with no separator, so
        /// the value needs a trailing slash.
        /// </summary>
        private static readonly string ServerIp = Environment.GetEnvironmentVariable("SERVER_IP") ?? "http://www.vendor-site.example/";

        /// <summary>
        /// version defaults to 891, the digits of MachineInfo.Version, but it is a literal and is
        /// not read from there.
        /// </summary>
        public static void PostInfoLog(string func, int productCode = 1, int version = 891)
        {
            using (WebClient webClient = new WebClient())
            {
                // IsReg goes through string formatting, so it is sent as True or False.
                Uri uri = new Uri(string.Format("{0}VideoConverterStatusApi.asp?OSVersion={1}&productCode={2}&Version={3}&isReg={4}&mCode={5}&func={6}", ServerIp, OsInfo.GetOSystem(), productCode, version, MachineInfo.IsReg, MachineInfo.MachineCode, Uri.EscapeDataString(func ?? "")), UriKind.Absolute);
                // DownloadDataAsync starts the request and returns at once. No completion handler
                // is attached, so the reply is never read.
                webClient.DownloadDataAsync(uri);
            }
        }

        public static void PostErrorLog(string func, string error, int productCode = 1, int version = 891)
        {
            using (WebClient webClient = new WebClient())
            {
                Uri uri = new Uri(string.Format("{0}VideoConverterStatusApi.asp?OSVersion={1}&productCode={2}&Version={3}&isReg={4}&mCode={5}&func={6}&error={7}", ServerIp, OsInfo.GetOSystem(), productCode, version, MachineInfo.IsReg, MachineInfo.MachineCode, Uri.EscapeDataString(func ?? ""), Uri.EscapeDataString(error ?? "")), UriKind.Absolute);
                webClient.DownloadDataAsync(uri);
            }
        }

        public static string GetPrice()
        {
            using (WebClient webClient = new WebClient())
            {
                Uri uri = new Uri(String.Format("{0}VideoConverterGetPrice.asp",ServerIp), UriKind.Absolute);
                // Blocks until the reply arrives; network or HTTP errors surface as WebException.
                byte[] respnseByteArray = webClient.DownloadData(uri);
                // The body is decoded as GB2312 text and returned unchanged.
                return Encoding.GetEncoding("GB2312").GetString(respnseByteArray);
            }
        }

        public static bool DoReg(string sn, string action, int productCode = 1, int version = 891)
        {
            using (WebClient webClient = new WebClient())
            {
                Uri uri = new Uri(string.Format("{0}CheckReg.asp?OSVersion={1}&productCode={2}&Version={3}&sn={4}&action={5}&mCode={6}", ServerIp, OsInfo.GetOSystem(), productCode, version, Uri.EscapeDataString(sn ?? ""), Uri.EscapeDataString(action ?? ""), MachineInfo.MachineCode), UriKind.Absolute);
                byte[] respnseByteArray = webClient.DownloadData(uri);
                // Convert.ToBoolean accepts only true or false text, ignoring case and surrounding
                // whitespace; any other reply throws FormatException.
                return Convert.ToBoolean(Encoding.UTF8.GetString(respnseByteArray));
            }
        }

        public static bool CheckReg(int productCode = 1, int version = 891)
        {
            using (WebClient webClient = new WebClient())
            {
                // Calls the same page as DoReg, but without sn and action.
                Uri uri = new Uri(string.Format("{0}CheckReg.asp?OSVersion={1}&productCode={2}&Version={3}&mCode={4}", ServerIp, OsInfo.GetOSystem(), productCode, version, MachineInfo.MachineCode), UriKind.Absolute);
                byte[] respnseByteArray = webClient.DownloadData(uri);
                return Convert.ToBoolean(Encoding.UTF8.GetString(respnseByteArray));
            }
        }

        public static string CheckTryNum(int productCode = 1)
        {
            using (WebClient webClient = new WebClient())
            {
                Uri uri = new Uri(String.Format("{0}VideoConvertCheckTryNumApi.asp?productCode={1}&mCode={2}", ServerIp, productCode, MachineInfo.MachineCode), UriKind.Absolute);
                byte[] respnseByteArray = webClient.DownloadData(uri);
                return Encoding.GetEncoding("GB2312").GetString(respnseByteArray);
            }
        }
    }
}
