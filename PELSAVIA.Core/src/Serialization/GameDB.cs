using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace PELSAVIA.Core.Serialization
{
    /// <summary>
    /// The files of a game held in memory by path ("/" separated, no leading "/"); a game file is
    /// a zip archive of them, and an export the same tree in a folder.
    /// </summary>
    public class GameDB
    {
        private readonly SortedDictionary<string, byte[]> m_files = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);

        private static string Normalize(string path)
        {
            return (path ?? string.Empty).Replace('\\', '/').Trim('/');
        }

        public bool IsFile(string path)
        {
            return m_files.ContainsKey(Normalize(path));
        }

        /// <summary>The bytes of a file, null when absent.</summary>
        public byte[] GetFileBytes(string path)
        {
            return m_files.TryGetValue(Normalize(path), out byte[] bytes) ? bytes : null;
        }

        public bool SetFileBytes(string path, byte[] bytes)
        {
            path = Normalize(path);
            if (path.Length == 0 || bytes == null)
                return false;
            m_files[path] = bytes;
            return true;
        }

        /// <summary>The UTF-8 text of a file, null when absent.</summary>
        public string GetFileText(string path)
        {
            byte[] bytes = GetFileBytes(path);
            if (bytes == null)
                return null;
            using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
                return reader.ReadToEnd();
        }

        public bool SetFileText(string path, string text)
        {
            return SetFileBytes(path, Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>Creates an empty file; false when it exists already.</summary>
        public bool CreateFile(string path)
        {
            return !IsFile(path) && SetFileBytes(path, new byte[0]);
        }

        /// <summary>Copies a file of the disk into the DB; its size, or -1 on failure.</summary>
        public int ImportFile(string dbPath, string srcFile)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(srcFile);
                return SetFileBytes(dbPath, bytes) ? bytes.Length : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>Copies a file of the DB to the disk.</summary>
        public bool ExportFile(string dbPath, string destFile)
        {
            byte[] bytes = GetFileBytes(dbPath);
            if (bytes == null)
                return false;
            try
            {
                string directory = Path.GetDirectoryName(Path.GetFullPath(destFile));
                Directory.CreateDirectory(directory);
                File.WriteAllBytes(destFile, bytes);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Removes a file, or every file under a folder.</summary>
        public bool Remove(string path)
        {
            path = Normalize(path);
            string[] removed = m_files.Keys.Where(key => key == path || key.StartsWith(path + "/")).ToArray();
            foreach (string key in removed)
                m_files.Remove(key);
            return removed.Length > 0;
        }

        /// <summary>Gives a file a new name in its folder.</summary>
        public bool Rename(string path, string newName)
        {
            byte[] bytes = GetFileBytes(path);
            if (bytes == null || string.IsNullOrEmpty(newName))
                return false;
            path = Normalize(path);
            int slash = path.LastIndexOf('/');
            string newPath = (slash < 0 ? string.Empty : path.Substring(0, slash + 1)) + newName;
            if (newPath == path)
                return true;
            if (IsFile(newPath))
                return false;
            m_files.Remove(path);
            return SetFileBytes(newPath, bytes);
        }

        /// <summary>The names of the files directly in a folder.</summary>
        public IEnumerable<string> List(string directory)
        {
            string prefix = Normalize(directory);
            prefix = prefix.Length == 0 ? string.Empty : prefix + "/";
            return m_files.Keys.Where(key => key.StartsWith(prefix) && key.IndexOf('/', prefix.Length) < 0).Select(key => key.Substring(prefix.Length)).ToArray();
        }

        public void Clear()
        {
            m_files.Clear();
        }

        /// <summary>Reads a zip archive whose entries are the files.</summary>
        public static GameDB ReadZip(string fileName)
        {
            var db = new GameDB();
            using (var archive = new ZipArchive(File.OpenRead(fileName), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in archive.Entries.Where(e => !e.FullName.EndsWith("/")))
                {
                    using (Stream stream = entry.Open())
                    using (var memory = new MemoryStream())
                    {
                        stream.CopyTo(memory);
                        db.SetFileBytes(entry.FullName, memory.ToArray());
                    }
                }
            }
            return db;
        }

        /// <summary>Writes the files as a zip archive, replacing the file only once it is complete.</summary>
        public void WriteZip(string fileName)
        {
            string temporary = fileName + ".tmp";
            using (var stream = new FileStream(temporary, FileMode.Create))
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (KeyValuePair<string, byte[]> file in m_files)
                {
                    using (Stream entry = archive.CreateEntry(file.Key).Open())
                        entry.Write(file.Value, 0, file.Value.Length);
                }
            }
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(temporary, fileName);
        }

        /// <summary>Reads every file under a folder.</summary>
        public static GameDB ReadDirectory(string directory)
        {
            var db = new GameDB();
            string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                db.SetFileBytes(file.Substring(root.Length), File.ReadAllBytes(file));
            return db;
        }

        /// <summary>Writes every file under a folder.</summary>
        public void WriteDirectory(string directory)
        {
            foreach (KeyValuePair<string, byte[]> file in m_files)
            {
                string path = Path.Combine(directory, file.Key.Replace('/', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, file.Value);
            }
        }
    }
}
