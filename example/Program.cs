/*
 * Prints this machine's code, registration state, price and trial count from the vendor web API,
 * then the formatted size of each file named on the command line, and finally opens the chat link.
 * MachineInfo holds the shared state, and the machine code is set first because the web calls read
 * it.
 */
using System;
using System.IO;
using Common.Models;
using Common.Utils;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            MachineInfo.MachineCode = MachineCodeHelper.GetMachineCode();
            Console.WriteLine(String.Format("Machine code: {0}", MachineInfo.MachineCode));
            WebApi.PostInfoLog("start");
            // The result is kept in MachineInfo for later log posts, so the start log above goes
            // out before it is set.
            MachineInfo.IsReg = WebApi.CheckReg();
            Console.WriteLine(String.Format("Registered: {0}", MachineInfo.IsReg));
            Console.WriteLine(String.Format("Price: {0}", WebApi.GetPrice()));
            Console.WriteLine(String.Format("Trial count: {0}", WebApi.CheckTryNum()));
            foreach (string path in args)
            {
                LocalFile file = new LocalFile { FileName = Path.GetFileName(path), LocalPath = path, OriginalSize = FileHelper.GetFileFormatSize(path) };
                Console.WriteLine(String.Format("{0}: {1}", file.FileName, file.OriginalSize));
            }
            LinkHanders.StartQQTalk();
        }
    }
}
