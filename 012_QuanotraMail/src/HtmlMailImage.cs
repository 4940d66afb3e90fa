/*
 * Immutable value describing an image embedded in an HTML mail: the file to read, the content id
 * that the HTML refers to as "cid:<id>", and the MIME type. Mail.DefineHtmlBody turns each one
 * into a base64 linked resource.
 */
namespace Quanotra.Mail
{
    public struct HtmlMailImage
    {
        public HtmlMailImage(string path, string cid, string mime)
        {
            this.path  = path;
            this.cid   = cid;
            this.mime  = mime;
        }
        public string Path
        {
            get
            {
                return this.path;
            }
        }

        public string ContentId
        {
            get
            {
                return this.cid;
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

        private readonly string cid;

        private readonly string mime;

    }

}
