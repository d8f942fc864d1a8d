// Stand-in for the maker's Gnerx application settings, written from how the two programs call them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Gnerx.AppFramework
{
    /// <summary>
    /// The settings of a program, kept as key=value lines in a per-user file; the about data
    /// (urls, logo, conditions) is set by the program at start and kept in memory only.
    /// </summary>
    public class GApplicationConfig
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        public GApplicationConfig(Assembly exeAssembly)
        {
            ExeAssembly = exeAssembly;
            Product = ExeAssembly.GetName().Name;
            ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Product, "config.txt");
            if (File.Exists(FileName))
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                        m_values[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                }
            }
        }

        public string FileName { get; }
        public string ApplicationDirectory { get; }
        public Assembly ExeAssembly { get; }
        public string Product { get; }
        public string EditorVersion => ExeAssembly.GetName().Version.ToString();
        public bool IsEditor => Product.IndexOf("Editor", StringComparison.OrdinalIgnoreCase) >= 0;
        public bool IsPlayer => !IsEditor;

        public string Conditions { get; set; }
        public string WebSiteUrl { get; set; }
        public string ProjectUrl { get; set; }
        public string CommunityUrl { get; set; }
        public string FollowUrl { get; set; }
        public string DonationUrl { get; set; }
        public Image Logo { get; set; }

        /// <summary>The raw value of a key, null when it is missing.</summary>
        public string this[string key]
        {
            get { return m_values.TryGetValue(key, out string value) ? value : null; }
            set { m_values[key] = value; }
        }

        public int GetInt(string key, int defaultValue)
        {
            return int.TryParse(this[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        /// <summary>The default when the key is missing, else the value kept between min and max.</summary>
        public int GetInt(string key, int min, int max, int defaultValue)
        {
            if (!int.TryParse(this[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                return defaultValue;
            return Math.Max(min, Math.Min(max, value));
        }

        public void SetInt(string key, int value)
        {
            this[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            return bool.TryParse(this[key], out bool value) ? value : defaultValue;
        }

        public void SetBool(string key, bool value)
        {
            this[key] = value.ToString();
        }

        public bool ShowSplashScreen
        {
            get { return GetBool("Application.ShowSplashScreen", false); }
            set { SetBool("Application.ShowSplashScreen", value); }
        }

        public bool IsLogsEnabled
        {
            get { return GetBool("Application.LogsEnabled", false); }
            set { SetBool("Application.LogsEnabled", value); Gnerx.Tools.Log.GLog.Enabled = value; }
        }

        public bool IsConfidentialityAvailable
        {
            get { return GetBool("Confidentiality.Available", true); }
            set { SetBool("Confidentiality.Available", value); }
        }

        public bool IsConfidentialityEnabled
        {
            get { return GetBool("Confidentiality.Enabled", false); }
            set { SetBool("Confidentiality.Enabled", value); }
        }

        public bool HasConfidentialityPassword => !String.IsNullOrEmpty(this["Confidentiality.Password"]);

        /// <summary>Keeps a hash of the password; an empty one removes it.</summary>
        public void SaveConfidentialityPassword(string password)
        {
            this["Confidentiality.Password"] = String.IsNullOrEmpty(password) ? "" : Hash(password);
        }

        public bool CheckConfidentialityPassword(string password)
        {
            return !HasConfidentialityPassword || this["Confidentiality.Password"] == Hash(password ?? "");
        }

        private static string Hash(string text)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text)));
            }
        }

        /// <summary>English, then each culture the program itself is translated into (its resources in a folder beside it).</summary>
        public CultureInfo[] AvailableLanguages
        {
            get
            {
                var languages = new List<CultureInfo> { CultureInfo.GetCultureInfo("en") };
                foreach (string directory in Directory.GetDirectories(ApplicationDirectory))
                {
                    string name = Path.GetFileName(directory);
                    if (name.Length == 2 && name != "en" && File.Exists(Path.Combine(directory, Product + ".resources.dll")))
                    {
                        try
                        {
                            languages.Add(CultureInfo.GetCultureInfo(name));
                        }
                        catch (CultureNotFoundException)
                        {
                        }
                    }
                }
                return languages.ToArray();
            }
        }

        public CultureInfo Language
        {
            get
            {
                string name = this["Application.Language"];
                CultureInfo[] languages = AvailableLanguages;
                return languages.FirstOrDefault(l => l.Name == name) ?? languages.FirstOrDefault(l => l.Name == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) ?? languages[0];
            }
            set { this["Application.Language"] = value.Name; }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllLines(FileName, m_values.Select(pair => pair.Key + "=" + pair.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
        }
    }
}
