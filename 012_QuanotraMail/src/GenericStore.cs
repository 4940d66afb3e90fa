/*
 * Keeps byte blobs as files in one remote directory. Save and Delete reach it over FTP under
 * /web/<dir>. Load downloads the same file over HTTPS from an address built from the directory and
 * file name. Every id is first reduced by FilterId to a lowercase file name with the store's
 * extension, so one id maps to the same file in all three calls. Save stages the bytes in a
 * private temporary directory created by the constructor. It switches the process's current
 * directory there while it writes and uploads.
 */
using System;

using System.Text;

using System.Net;

using Quanotra.Net;

using System.IO;


namespace Quanotra.Mail
{
    internal sealed class GenericStore
    {
        public GenericStore(string ftpDirName, string defaultExt)
        {
            // The FTP password is a setting of the machine, not part of the code.
            this.ftpClient = new FtpClient("ftp.store.example", "ticket", Environment.GetEnvironmentVariable("QUANOTRA_STORE_FTP_PASSWORD"));

            this.ftpDirName = ftpDirName;

            this.defaultExt = defaultExt;

            // GetTempFileName creates an empty file with a unique name. Deleting that file and
            // creating a directory at the same path gives a unique directory for staging uploads.
            this.tempPath = Path.GetTempFileName();

            File.Delete(this.tempPath);

            Directory.CreateDirectory(this.tempPath);
        }

        public void Save(string id, byte[] data)
        {
            // The filtered id is reused for the local file name and the uploaded file name, so
            // both match what Load and Delete compute.
            id = GenericStore.FilterId(id, this.defaultExt);

            GenericStore.WrapSetDirectory
            (
                this.tempPath,
                () =>
                {
                    // The file is written under its bare name, which resolves inside the temporary
                    // directory because WrapSetDirectory made that directory current.
                    File.WriteAllBytes(id, data);

                    try
                    {
                        // Close is in an inner finally, so it runs only once Login has succeeded.
                        // The local copy is removed in the outer finally whether or not the upload
                        // worked.
                        this.ftpClient.Login();
                        try
                        {
                            this.ftpClient.ChangeDir("/web/" + this.ftpDirName);
                            // Binary mode keeps FTP from translating line endings, so the uploaded
                            // bytes match the array exactly.
                            this.ftpClient.BinaryMode = true;
                            this.ftpClient.Upload(id);
                        }
                        finally
                        {
                            this.ftpClient.Close();
                        }
                    }
                    finally
                    {
                        File.Delete(id);
                    }
                }
            );
        }

        public byte[] Load(string id)
        {
            id = GenericStore.FilterId(id, this.defaultExt);

            using (var client = GenericStore.GetWebClient())
            {
                var uri = "https://www.store.example/~ticket/" + this.ftpDirName + "/" + id;

                // DownloadData throws WebException when the server answers with an error status,
                // so a missing id surfaces as an exception rather than an empty array.
                return client.DownloadData(uri);
            }
        }

        public void Delete(string id)
        {
            id = GenericStore.FilterId(id, this.defaultExt);

            // Login is outside the try, so Close is skipped when the login itself fails.
            this.ftpClient.Login();

            try
            {
                this.ftpClient.ChangeDir("/web/" + this.ftpDirName);

                this.ftpClient.DeleteFile(id);
            }
            finally
            {
                this.ftpClient.Close();
            }
        }

        /// <summary>
        /// Lowercases each character, keeps only a–z, 0–9, '.', '@', '-' and '_', and drops
        /// everything else, including accented letters. Example: "Ab C/1" with ".png" becomes
        /// "abc1.png".
        /// </summary>
        private static string FilterId(string id, string ext)
        {
            var buffer = new StringBuilder();

            foreach (var c in id)
            {
                char l = char.ToLowerInvariant(c);

                if (l >= 'a' && l <= 'z')
                {
                    buffer.Append(l);
                }
                else if (l >= '0' && l <= '9')
                {
                    buffer.Append(l);
                }
                else if (l == '.' || l == '@' || l == '-' || l == '_')
                {
                    buffer.Append(l);
                }
            }

            id = buffer.ToString();

            // An id made only of dropped characters, such as "/ /", leaves nothing to name a file,
            // so it is rejected here.
            if (string.IsNullOrEmpty(id))
            {
                throw new System.ArgumentException("Invalid id");
            }

            return id + ext;
        }

        private static System.Net.WebClient GetWebClient()
        {
            return new System.Net.WebClient();
        }

        /// <summary>
        /// Performs an action while changing the current directory.
        /// </summary>
        /// <param name="currentDirectory">The current directory name.</param>
        /// <param name="action">The action.</param>
        private static void WrapSetDirectory(string currentDirectory, System.Action action)
        {
            var savedDir = System.IO.Directory.GetCurrentDirectory();

            System.IO.Directory.SetCurrentDirectory(currentDirectory);

            try
            {
                // The saved directory is restored in finally, so the current directory goes back
                // even when the action throws.
                action();
            }
            finally
            {
                System.IO.Directory.SetCurrentDirectory(savedDir);
            }
        }

        private readonly Quanotra.Net.FtpClient ftpClient;

        private readonly string defaultExt;

        private readonly string ftpDirName;

        private readonly string tempPath;
    }
}
