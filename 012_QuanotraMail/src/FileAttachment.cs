/*
 * Immutable value holding the path of a file on disk, the name the attachment is given in the
 * message, and its MIME type. SendHtmlMessage and SendTextMessage pass each one to
 * Mail.AddFileAttachment, which opens the path for reading.
 */
namespace Quanotra.Mail
{
    public struct FileAttachment
    {
        public FileAttachment(string path, string name, string mime)
        {
            this.path  = path;
            this.name  = name;
            this.mime  = mime;
        }
        public string Path
        {
            get
            {
                return this.path;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string MimeType
        {
            get
            {
                return this.mime;
            }
        }

        private readonly string path;

        private readonly string name;

        private readonly string mime;

    }
}
