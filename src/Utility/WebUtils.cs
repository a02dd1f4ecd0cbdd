/*
 * Small helpers used across the program: random codes of digits or of digits and letters, a notice
 * posted to the RTX server over HTTP, and a shell command run to completion for its output.
 * Generate backs both code makers, drawing each character on its own from Random.Shared.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Web;
using ZALNERA.SSO.Utility.Http;

namespace ZALNERA.SSO.Utility
{
    public static class WebUtils
    {
        private const string Digits = "0123456789";
        private const string DigitsAndLetters = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static string GenerateNum(int length)
        {
            return Generate(Digits, length);
        }

        public static string GenerateNumLetter(int length)
        {
            return Generate(DigitsAndLetters, length);
        }

        private static string Generate(string chars, int length)
        {
            var builder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                // Each position is drawn uniformly from chars. GenerateNum(6) therefore gives one
                // of 10^6 strings, leading zeros included, and a length of 0 gives an empty
                // string.
                builder.Append(chars[Random.Shared.Next(chars.Length)]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Posts a notice to the RTX server named by the RTXdomain setting.
        /// </summary>
        public static string SendRTX(string title, string message, string receiver)
        {
            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            // Title and message are URL-encoded as GB2312 bytes, but receiver is appended as is,
            // so it must already be form-safe.
            return SyncHttp.HttpPost("http://" + ConfigSettings.GetAppSetting("RTXdomain") + "/sendnotify.cgi",
                "title=" + HttpUtility.UrlEncode(title, gb2312)
                + "&msg=" + HttpUtility.UrlEncode(message, gb2312)
                + "&receiver=" + receiver);
        }

        /// <summary>
        /// Runs a command line through the platform's shell and returns what it printed.
        /// </summary>
        public static string ExeCommand(string commandLine)
        {
            var info = OperatingSystem.IsWindows()
                ? new ProcessStartInfo("cmd.exe") { ArgumentList = { "/c", commandLine } }
                : new ProcessStartInfo("/bin/sh") { ArgumentList = { "-c", commandLine } };
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // stall the child. Standard error is neither redirected nor returned.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
