/*
 * Builds and sends a corporate HTML email. It draws the title and date onto a background PNG saved
 * as a temp file, fills a template file with the body and footer, and derives a word-wrapped
 * plain-text copy. Both versions go out with inline images. SendUsingCorporateTemplate creates the
 * header image, calls SendMail, and always deletes the temp file afterwards. HtmlProcessor scans
 * the body for image references and appends each one to the image list that SendMail hands to the
 * mail client. Most failures return false, but errors from drawing the image or reading the
 * template propagate.
 */
using System.Collections.Generic;
using Quanotra.Net;
using System.Drawing;
using System.Xml;
using System.Text;
using System.IO;
using System.Linq;

namespace Quanotra.Mail.Corporate
{
    public class CorporateEmail
    {
        public string Title;
        public string SubTitle;
        public string Date;
        public string From;
        public string To;
        public string Cc;
        public string Bcc;
        public string Subject;
        public string BodyHtml;
        public string FooterHtml;
        /// <summary>
        /// File name resolved under CorporateEmail\template relative to the working directory.
        /// </summary>
        public string TemplateName = "default.htm";

        /// <summary>
        /// Subject, Cc, Bcc and SubTitle stay null here; Subject falls back to Title when sending.
        /// </summary>
        public CorporateEmail(string from, string to, string title, string date, string body, string footer)
        {
            this.To = to;
            this.From = from;
            this.Title = title;
            this.Date = date;
            this.BodyHtml = body;
            this.FooterHtml = footer;
        }

        public bool SendUsingCorporateTemplate()
        {
            // Date is drawn as the subtitle; the image is made before the try, so a failure here
            // leaves no temp file to delete.
            var headerImagePath = this.PrepareTitleHeaderImage(this.Title, this.Date);
            try
            {
                return this.SendMail(headerImagePath);
            }
            finally
            {
                File.Delete(headerImagePath);
            }
        }

        private bool SendMail(string headerImagePath)
        {
            var htmlImages = new List<HtmlMailImage>();
            // Both fixed images are always attached, with the second argument as their inline
            // name.
            htmlImages.Add(new HtmlMailImage(@"CorporateEmail\images\logo.jpg", "logo.jpg", "image/jpeg"));
            htmlImages.Add(new HtmlMailImage(headerImagePath, "header.png", "image/png"));

            // The scans read only BodyHtml, not the template or footer, and run on the unprefixed
            // paths before any cid rewrite.
            if (!HtmlProcessor.ProcessImageElements(this.BodyHtml, htmlImages))
                return false;

            if (!HtmlProcessor.ProcessUrlStyles(this.BodyHtml, htmlImages))
                return false;

            // To fills the $email$ placeholder.
            string htm = this.PrepareHtml(this.Title, this.Date, this.BodyHtml, this.FooterHtml, this.To);
            // Plain text is derived before the cid rewrite; null means the HTML could not be
            // parsed as XML.
            string raw = this.PrepareRaw(htm);

            if (raw == null)
                return false;

            // Applies to the whole merged document, template included, so img src="logo.jpg"
            // becomes img src="cid:logo.jpg"; only this exact spacing matches.
            htm = htm.Replace(@"img src=""", @"img src=""cid:");
            htm = htm.Replace(@"url('", @"url('cid:");

            try
            {
                htm = MailClient<Mail>.EncodeHtmlText(htm);
                // The fallback is stored on the instance and persists across later sends.
                if (string.IsNullOrEmpty(this.Subject))
                    this.Subject = this.Title;
                MailClient<Mail>.SendHtmlMessage(this.From, this.To, this.Cc, this.Bcc, this.Subject, raw, htm, htmlImages, null);
            }
            catch
            {
                // Any exception from encoding or sending is swallowed into false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Title is drawn at (4,8) in 28pt bold and the subtitle at (8,40) in 16pt, without
        /// wrapping or clipping; the caller owns deleting the returned file.
        /// </summary>
        private string PrepareTitleHeaderImage(string title, string subTitle)
        {
            using (Image img = Image.FromFile(@"CorporateEmail\images\headerbg.png"))
            {
                using (Graphics gfx = Graphics.FromImage(img))
                using (Font titleFont    = new Font("Arial", 28, FontStyle.Bold))
                using (Font subTitleFont = new Font("Arial", 16, FontStyle.Bold))
                {
                    gfx.DrawString(title,    titleFont,    Brushes.Black, new PointF(4, 8));
                    gfx.DrawString(subTitle, subTitleFont, Brushes.Black, new PointF(8, 40));
                }
                // Saving after the Graphics is disposed keeps the drawn text in the saved image;
                // GetTempFileName creates an empty file that Save overwrites.
                string path = Path.GetTempFileName();
                img.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                return path;
            }
        }

        private string PrepareHtml(string title, string date, string body, string footer, string email)
        {
            // Replacements run in order, so a body containing $footer$ or $email$ has that text
            // replaced too.
            string template = File.ReadAllText(@"CorporateEmail\template\" + this.TemplateName, Encoding.UTF8);
            return template
                .Replace("$title$",  title)
                .Replace("$date$",   date)
                .Replace("$body$",   body)
                .Replace("$footer$", footer)
                .Replace("$email$",  email);
        }

        private string PrepareRaw(string xml)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // Drops anything before <html, such as a doctype; with no <html the index is -1,
                // Substring throws and null is returned.
                xml = xml.Substring(xml.IndexOf("<html"));
                xml = xml.Replace("&nbsp;",         " ");
                xml = xml.Replace("’",              "'");
                // Newline entities before closing h1 and p tags and br keep those line breaks in
                // InnerText.
                xml = xml.Replace(@"</h1>",         @"&#10;</h1>");
                xml = xml.Replace(@"</p>",          @"&#10;</p>");
                xml = xml.Replace(@"<br",           @"&#10;<br");
                doc.LoadXml(xml);
                
                var baliseHtml = doc.GetElementsByTagName("html")[0];
                var baliseHead = doc.GetElementsByTagName("head")[0];

                // Removing head keeps title and style text out of the result; a missing head
                // throws and yields null.
                baliseHtml.RemoveChild(baliseHead);

                string inner = doc.InnerText;
                inner = inner.Replace("\r\n", "\n");
                // A space before each newline makes the split attach the newline to the start of
                // the next word, for example "a\nb" gives "a" and "\nb".
                inner = inner.Replace("\n", " \n");

                var words = inner.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                var buffer = new StringBuilder();

                int length = 0;

                foreach (var word in words)
                {
                    int wordLength = word.Length;
                    int lineStart = word.IndexOf('\n') + 1;

                    // Wraps once the line would exceed 77 characters: at length 70, a 7-letter
                    // word still fits but an 8-letter one starts a new line.
                    if (length+wordLength > 77)
                    {
                        buffer.Append("\n");
                        length = 0;
                    }

                    if (length > 0)
                        buffer.Append(" ");

                    // A word carrying a newline starts a fresh count; "\nHello" gives lineStart 1
                    // and length 5.
                    if (lineStart > 0)
                        length = 0;

                    buffer.Append(word);

                    length += wordLength - lineStart;
                }

                inner = buffer.ToString();

                // Repeated because one pass turns "  \n" into " \n".
                while (inner.Contains(" \n"))
                    inner = inner.Replace(" \n", "\n");

                // Collapses runs of blank lines to a single blank line.
                while (inner.Contains("\n\n\n"))
                    inner = inner.Replace("\n\n\n", "\n\n");

                return inner;
            }
            catch
            {
                return null;
            }
        }
    }

    public static class HtmlProcessor
    {
        enum FetchMode
        {
            ResellersAndFidu,
            ResellersOnly,
            ResellersPlusOnly,
            FiduOnly,
        }

        /// <summary>
        /// Each src value is used literally as a file path and as the image name; on a missing file
        /// or unknown type it returns false, keeping images already appended.
        /// </summary>
        public static bool ProcessImageElements(string body, List<HtmlMailImage> htmlImages)
        {
            //	Detecte les balises <img src="...">
            int index = -1;

            while (true)
            {
                index = body.IndexOf("img src=\"", index + 1);
                if (index < 0)
                    break;

                // 9 is the length of img src=".
                int start = index + 9;
                int end = body.IndexOf('"', start);
                string path = body.Substring(start, end - start);
                string extension = Path.GetExtension(path).ToLowerInvariant();
                string mimeType = "";

                if (!File.Exists(path))
                {
                    return false;
                }

                // A null MIME type marks the extension as unsupported.
                mimeType = MailClient<Mail>.GetImageMimeType(extension);
                if (mimeType == null)
                {
                    return false;
                }

                htmlImages.Add(new HtmlMailImage(path, path, mimeType));

                index = end + 1;
            }

            return true;
        }

        public static bool ProcessUrlStyles(string body, List<HtmlMailImage> htmlImages)
        {
            //	Detecte les balises url('...')
            var index = -1;

            while (true)
            {
                index = body.IndexOf("url('", index + 1);
                if (index < 0)
                    break;

                // 5 is the length of url('.
                int start = index + 5;
                int end = body.IndexOf("')", start);
                string path = body.Substring(start, end - start);
                string extension = Path.GetExtension(path).ToLowerInvariant();
                string mimeType = "";

                if (!File.Exists(path))
                {
                    return false;
                }

                // The extension is lowercased, so .PNG is accepted, but .jpeg is rejected.
                switch (extension)
                {
                    case ".png":
                        mimeType = "image/png";
                        break;

                    case ".jpg":
                        mimeType = "image/jpeg";
                        break;

                    case ".gif":
                        mimeType = "image/gif";
                        break;

                    default:
                        return false;
                }

                htmlImages.Add(new HtmlMailImage(path, path, mimeType));

                index = end + 1;
            }

            return true;
        }
    }
}
