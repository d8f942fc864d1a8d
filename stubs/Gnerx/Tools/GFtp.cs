// Stand-in for the maker's Gnerx FTP client, written from how the editor calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Gnerx.Tools.Net
{
    public enum ProgressState
    {
        OperationStarting,
        OperationCompleted,
        OperationFailed,
        FileUploadStarting,
        FileUploadSuccessful,
        FileUploadFailed
    }

    public delegate void HandlerFtpProgress(int current, int start, int total, string file, ProgressState state);

    /// <summary>Uploads a local folder's files to an FTP server (FtpWebRequest, passive, binary), synchronously.</summary>
    public class GFtp
    {
        private string m_uri;
        private string m_remoteDirectory;
        private string m_login;
        private string m_password;
        private string m_localRoot;

        /// <summary>Raised on the calling thread: progress runs from 0 to the number of files.</summary>
        public event HandlerFtpProgress OnProgress;

        /// <param name="uri">Server, "ftp://host[:port][/path]" or just the host.</param>
        /// <param name="remoteDirectory">Folder under the uri, "/"-separated, created when missing.</param>
        public void Set(string uri, string remoteDirectory, string login, string password)
        {
            m_uri = (uri ?? string.Empty).Trim().TrimEnd('/');
            if (m_uri.Length > 0 && m_uri.IndexOf("://", StringComparison.Ordinal) < 0)
                m_uri = "ftp://" + m_uri;
            m_remoteDirectory = remoteDirectory;
            m_login = login;
            m_password = password;
        }

        /// <summary>Files are uploaded to the remote folder under their path relative to this folder.</summary>
        public void SetLocalDirectoryRoot(string directory)
        {
            m_localRoot = string.IsNullOrEmpty(directory) ? null : Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Uploads the files, creating the remote folders first. With stopOnFirstError the upload ends at
        /// the first failed file and OperationFailed names it; otherwise every file is tried and
        /// OperationFailed, without a file name, ends a run in which any file failed.
        /// </summary>
        /// <returns>True when every file was uploaded.</returns>
        public bool UploadFiles(string[] absoluteFiles, bool stopOnFirstError)
        {
            string[] files = absoluteFiles ?? new string[0];
            int total = files.Length;
            Raise(0, total, null, ProgressState.OperationStarting);
            if (string.IsNullOrEmpty(m_uri))
            {
                Raise(0, total, null, ProgressState.OperationFailed);
                return false;
            }
            HashSet<string> madeDirectories = new HashSet<string>();
            bool success = true;
            for (int i = 0; i < total; i++)
            {
                string relative = GetRelativePath(files[i]);
                Raise(i, total, relative, ProgressState.FileUploadStarting);
                List<string> parts = new List<string>((m_remoteDirectory ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
                parts.AddRange(relative.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
                string url = m_uri;
                for (int j = 0; j < parts.Count; j++)
                {
                    url += "/" + Uri.EscapeDataString(parts[j]);
                    if (j < parts.Count - 1 && madeDirectories.Add(url))
                        MakeDirectory(url);
                }
                bool uploaded = Upload(files[i], url);
                Raise(i + 1, total, relative, uploaded ? ProgressState.FileUploadSuccessful : ProgressState.FileUploadFailed);
                success &= uploaded;
                if (!uploaded && stopOnFirstError)
                {
                    Raise(i + 1, total, relative, ProgressState.OperationFailed);
                    return false;
                }
            }
            Raise(total, total, null, success ? ProgressState.OperationCompleted : ProgressState.OperationFailed);
            return success;
        }

        private string GetRelativePath(string file)
        {
            string full = Path.GetFullPath(file);
            string relative = m_localRoot != null && full.StartsWith(m_localRoot, StringComparison.OrdinalIgnoreCase) ? full.Substring(m_localRoot.Length) : Path.GetFileName(full);
            return relative.Replace(Path.DirectorySeparatorChar, '/');
        }

        private FtpWebRequest CreateRequest(string url, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            if (!string.IsNullOrEmpty(m_login))
                request.Credentials = new NetworkCredential(m_login, m_password ?? string.Empty);
            return request;
        }

        /// <summary>Errors (mostly "already exists") are ignored: a real failure shows in the upload.</summary>
        private void MakeDirectory(string url)
        {
            try
            {
                using (CreateRequest(url, WebRequestMethods.Ftp.MakeDirectory).GetResponse())
                {
                }
            }
            catch
            {
            }
        }

        private bool Upload(string file, string url)
        {
            try
            {
                byte[] data = File.ReadAllBytes(file);
                FtpWebRequest request = CreateRequest(url, WebRequestMethods.Ftp.UploadFile);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
                using (request.GetResponse())
                    return true;
            }
            catch
            {
                return false;
            }
        }

        private void Raise(int current, int total, string file, ProgressState state)
        {
            OnProgress?.Invoke(current, 0, total, file, state);
        }
    }
}
