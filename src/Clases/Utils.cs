/*
 * Shared helpers. One is a reflection lookup that finds a property by its Display Order. The other
 * is a logger that writes each message to the console unchanged and appends it, with prefixes, to
 * elrerel.log in the executable's folder. The log file is cut back to its last 50 lines once it
 * reaches 1000.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace ElreRel.Clases
{
    public static class Utils
    {
        #region extensions
        /// <summary>
        /// Workday gives its columns Display Order 0 to 17, so GetProperty(typeof(Workday), 3)
        /// returns id_desktime.
        /// </summary>
        public static PropertyInfo GetProperty(this Type type, int index)
        {
            // Finds a property by its Display Order; properties without a DisplayAttribute are
            // passed over. Returns null when no Order matches.
            return type.GetProperties().FirstOrDefault(p => p.GetCustomAttribute<DisplayAttribute>()?.Order == index);
        }
        #endregion

        #region log
        public enum LogType
        {
            log = 0,
            warning,
            error
        }

        public static void WriteLine(string message) {
            WriteLog(message, Utils.LogType.log);
        }
        public static void WriteLine(string message, LogType type)
        {
            WriteLog(message, type);
        }

        static void WriteLog(string message, LogType type)
        {
            // The console gets the raw message; every prefix below goes only to the file.
            Console.WriteLine(message);
            DateTime time = DateTime.Now;
            // Date and time fields are not zero-padded, so 9:05:03 is written as 9:5:3.
            message = message.Insert(0, time.Year.ToString() + "-" + time.Month.ToString() + "-" + time.Day + " " + time.Hour + ":" + time.Minute + ":" + time.Second + " | ");
            message = message.Insert(0, (Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024).ToString() + "mb | ");
            message = message.Replace("\n", string.Empty);
            // Prefixes are inserted at the front, so the last one inserted ends up first. A
            // warning is logged as "w | 120mb | date time | message".
            message = message.Insert(0, type.ToString()[0] + " | ");
            message += "\n";

            string path = System.Windows.Forms.Application.ExecutablePath.Substring(0, System.Windows.Forms.Application.ExecutablePath.LastIndexOf("\\"));
            if (!File.Exists(path + "/elrerel.log"))
                File.WriteAllText(path + "/elrerel.log", "");

            string[] lines = File.ReadAllLines(path + "/elrerel.log");

            // The whole file is read on every call. At 1000 lines or more, only the last 50 are
            // written back, so the file holds 51 lines after this append.
            if (lines.Length >= 1000)
            {
                string[] saveLastLines = new string[50];
                int j = 0;
                for (int i = lines.Length - 50; i < lines.Length; i++)
                {
                    saveLastLines[j] = lines[i];
                    j++;
                }
                File.WriteAllLines(path + "/elrerel.log", saveLastLines);
            }

            File.AppendAllText(path + "/elrerel.log", message);
        }
        #endregion
    }
}
