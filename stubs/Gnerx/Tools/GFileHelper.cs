// Stand-in for the maker's Gnerx file helpers, written from how the editor calls them.
using System.Collections.Generic;
using System.IO;

namespace Gnerx.Tools.Files
{
    /// <summary>File and directory operations that report failure by their result instead of throwing.</summary>
    public static class GFileHelper
    {
        /// <summary>Deletes a file; true when it is gone.</summary>
        public static bool RemoveFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
                return !File.Exists(fileName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes the named files of a directory; true when all are gone.</summary>
        public static bool RemoveFiles(string directory, IEnumerable<string> fileNames)
        {
            bool success = true;
            if (fileNames == null)
                return success;
            foreach (string fileName in fileNames)
            {
                if (!string.IsNullOrEmpty(fileName))
                    success &= RemoveFile(Path.Combine(directory ?? string.Empty, fileName));
            }
            return success;
        }

        /// <summary>Creates a directory and its parents; true when it exists afterwards.</summary>
        public static bool CreateDirectory(string directory)
        {
            try
            {
                return !string.IsNullOrEmpty(directory) && Directory.CreateDirectory(directory).Exists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes the files and subdirectories of a directory; true also for a missing directory.</summary>
        public static bool RemoveDirectoryContent(string directory)
        {
            try
            {
                if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                    return true;
                bool success = true;
                foreach (string file in Directory.GetFiles(directory))
                    success &= RemoveFile(file);
                foreach (string subDirectory in Directory.GetDirectories(directory))
                    success &= RemoveDirectory(subDirectory, true);
                return success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes a directory (with its content when recursive); true when it is gone.</summary>
        public static bool RemoveDirectory(string directory, bool recursive)
        {
            try
            {
                if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
                    Directory.Delete(directory, recursive);
                return string.IsNullOrEmpty(directory) || !Directory.Exists(directory);
            }
            catch
            {
                return false;
            }
        }
    }
}
