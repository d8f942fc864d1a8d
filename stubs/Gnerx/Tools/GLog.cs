// Stand-in for the maker's Gnerx log, written from how the editor calls it.
using System;
using System.IO;

namespace Gnerx.Tools.Log
{
    public enum GLogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Appends lines to "log.txt" in the program's folder of the user's application data, only while
    /// <see cref="Enabled"/> (the shell sets it from the config); never throws.
    /// </summary>
    public static class GLog
    {
        private static readonly object s_lock = new object();

        public static bool Enabled { get; set; }

        public static string FileName => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "Gnerx", "log.txt");

        public static void Log(string source, string message, GLogLevel level)
        {
            if (!Enabled)
                return;
            try
            {
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + source + ": " + message + Environment.NewLine;
                lock (s_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                    File.AppendAllText(FileName, line);
                }
            }
            catch
            {
            }
        }

        /// <summary>Logs "name = value".</summary>
        public static void Log(string source, string name, string value, GLogLevel level)
        {
            Log(source, name + " = " + value, level);
        }
    }
}
