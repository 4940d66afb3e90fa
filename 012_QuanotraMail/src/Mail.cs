/*
 * Builds and sends one e-mail through System.Net.Mail. Callers fill a MailMessage with a subject,
 * plain-text and HTML alternate views, recipients and attachments. They then set a server and
 * credentials, usually through DefineDefaultSmtpServer, and call Send. Addresses, subject and text
 * use UTF-8. Attachment file streams stay open in a list until ClearMessage or Dispose closes them
 * and swaps in a fresh MailMessage, so a Mail can build another message after ClearMessage. The
 * static SendHtmlMessage and SendTextMessage run the whole sequence for semicolon-separated
 * recipient lists.
 */
using Quanotra.Net;

using System;

using System.Collections.Generic;

using System.IO;

using System.Linq;

using System.Net;

using System.Net.Mail;

using System.Net.Mime;

using System.Text;


namespace Quanotra.Mail
{
    /// <summary>
    /// Implementing ISmtpSettings lets the DefineDefaultSmtpServer extension configure this
    /// object's SmtpClient. Dispose must follow Send, because attachment files stay open until
    /// then.
    /// </summary>
    public sealed class Mail : IDisposable, ISmtpSettings
    {
        public Mail()
        {
            this.encoding = System.Text.Encoding.UTF8;
            this.message = new MailMessage();
            this.streams = new List<Stream>();
            this.client = new SmtpClient();
            this.credentials = new CredentialCache();
            this.message.SubjectEncoding = this.encoding;
            this.message.HeadersEncoding = this.encoding;
        }

        public void DefineSmtpServer(string server, int port)
        {
            this.client.Host        = server;
            this.client.Port        = port;
            this.client.DeliveryMethod = SmtpDeliveryMethod.Network;

            // Port 587 turns on EnableSsl, which SmtpClient uses to upgrade the connection with
            // STARTTLS. Any other port leaves EnableSsl as it was, so calling with 587 and then
            // with 25 keeps SSL on.
            if (port == 587)
            {
                this.client.EnableSsl = true;
            }
        }

        public void DefineCredentials(string username, string password)
        {
            // UseDefaultCredentials is assigned first because setting it resets
            // SmtpClient.Credentials. Assigning it afterwards would discard the NetworkCredential.
            this.client.UseDefaultCredentials = false;
            this.client.Credentials = new NetworkCredential(username, password);
        }

        /// <summary>
        /// Sends synchronously. SmtpClient reports connection or server refusals by throwing
        /// SmtpException, and the message content is kept, so the same Mail can try again.
        /// </summary>
        public void Send()
        {
            this.client.Send(this.message);
        }

        /// <summary>
        /// Settings on the SmtpClient survive, so the next message can be built and sent without
        /// defining the server again.
        /// </summary>
        public void ClearMessage()
        {
            this.Close();
        }

        public void DefineFrom(string address)
        {
            this.message.From = new MailAddress(address, null, this.encoding);
        }

        public void DefineSubject(string subject)
        {
            this.message.Subject = subject;
            // This is reapplied because a message created by Close does not carry the subject
            // encoding set in the constructor.
            this.message.SubjectEncoding = this.encoding;
        }

        public void DefineBody(string body)
        {
            // The plain-text view uses the UTF-8 used for headers and the HTML view.
            var view = AlternateView.CreateAlternateViewFromString(body, this.encoding, "text/plain");

            // Each call adds another alternate view. SendHtmlMessage adds this plain view before
            // the HTML one, and clients that can render HTML show the later, richer view.
            this.message.AlternateViews.Add(view);
        }

        public void DefineHtmlBody(Stream stream)
        {
            // The stream's bytes are used as they are, so they must already be UTF-8 to match the
            // charset declared here. This overload does not run EncodeHtmlText and attaches no
            // images.
            var view = new AlternateView(stream, "text/html; charset=UTF-8");

            this.message.AlternateViews.Add(view);
        }

        public void DefineHtmlBody(string source, params HtmlMailImage[] images)
        {
            // The cast selects the IEnumerable overload. Without it, the array would bind to this
            // params overload again and the method would call itself.
            this.DefineHtmlBody(source, (IEnumerable<HtmlMailImage>) images);
        }

        /// <summary>
        /// Rewrites each local image source into a cid: reference and embeds that file, leaving
        /// remote and existing cid: sources alone. It then entity-encodes the HTML and adds it as a
        /// UTF-8 text/html view with its linked resources.
        /// </summary>
        public void DefineHtmlBody(string body, IEnumerable<HtmlMailImage> images)
        {
            var list = new List<HtmlMailImage>();

            int index = -1;

            while (true)
            {
                // Matching is literal and case-sensitive. Only lowercase img followed by exactly
                // one space and src=" is found, so <IMG SRC="x"> or <img alt="" src="x"> is not
                // rewritten.
                index = body.IndexOf("img src=\"", index + 1);

                if (index < 0)
                {
                    break;
                }

                // The 9 is the length of img src=". For <img src="logo.png">, the match is at 1,
                // start is 10, end is 18 and name is logo.png.
                int start = index + 9;
                int end   = body.IndexOf('"', start);     // ends with "

                var name = body.Substring(start, end - start);

                if (name.StartsWith("cid:"))
                {
                    // An existing cid: source is left untouched; its image must come in through
                    // the images argument.
                    index = end + 1;
                    continue;
                }

                // Sources starting with http stay remote links and get no linked resource.
                // Anything else is treated as a file path relative to the current directory.
                if (!name.StartsWith("http"))
                {
                    body = body.Substring(0, start) + "cid:" + body.Substring(start);
                    // Inserting cid: moves the closing quote four characters right. In the
                    // example, end goes from 18 to 22, so the next search starts past it.
                    end += "cid:".Length;

                    // Lowercasing lets LOGO.PNG match. Only .png, .jpg and .gif are accepted, so a
                    // .jpeg file throws.
                    var ext = Path.GetExtension(name).ToLowerInvariant();

                    if (!File.Exists(name))
                    {
                        throw new System.ArgumentException("Image pas trouvée: " + name);
                    }

                    var mime = GetImageMimeType(ext);

                    if (mime == null)
                    {
                        throw new System.ArgumentException("Nom d'image incorrect, extension non reconnue: " + name);
                    }

                    // The path doubles as the content id, which matches the rewritten
                    // src="cid:<path>".
                    list.Add(new HtmlMailImage(name, name, mime));
                }

                index = end + 1;
            }

            // Accented characters become named entities, and any character outside the table stays
            // as it is under the declared UTF-8.
            var view = AlternateView.CreateAlternateViewFromString(Mail.EncodeHtmlText(body), System.Text.Encoding.UTF8, "text/html");

            if (images != null)
            {
                // Caller-supplied images come after the discovered ones and must carry the content
                // ids used by cid: sources already in the HTML.
                list.AddRange(images);
            }

            foreach (var image in list)
            {
                var resource = new LinkedResource(image.Path, image.MimeType);
                resource.ContentId = image.ContentId;
                // Base64 carries the binary image bytes unchanged through the text-only MIME body.
                resource.TransferEncoding = TransferEncoding.Base64;
                view.LinkedResources.Add(resource);
            }

            this.message.AlternateViews.Add(view);
        }

        public void AddTo(string address)
        {
            // The recipient is added only when an MX record is found for the address's host;
            // otherwise an exception is thrown and the message is left unchanged.
            var host = DnsMailResolver.GetHost(address);

            if (DnsMailResolver.Instance.ValidateMXRecordSync(host))
            {
                this.message.To.Add(new MailAddress(address, null, this.encoding));
            }
            else
            {
                throw new System.InvalidOperationException(address + " cannot be validated; no MX record found in DNS");
            }
        }

        /// <summary>
        /// Unlike AddTo, CC and BCC addresses are not checked against DNS.
        /// </summary>
        public void AddCC(string address)
        {
            this.message.CC.Add(new MailAddress(address, null, this.encoding));
        }

        public void AddBcc(string address)
        {
            this.message.Bcc.Add(new MailAddress(address, null, this.encoding));
        }

        public void AddTextAttachment(string text, string name)
        {
            var attachement = Attachment.CreateAttachmentFromString(text, name, this.encoding, "text/plain");

            this.message.Attachments.Add(attachement);
        }

        public void AddFileAttachment(string path, string name, string mediaType)
        {
            // FileMode.Open throws when the file is missing. The stream is not closed here because
            // the attachment reads from it during Send.
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read);

            var attachement = new Attachment(stream, name, mediaType);

            this.message.Attachments.Add(attachement);

            // The stream is kept so that Close can close it, and the file stays open until
            // ClearMessage or Dispose.
            this.streams.Add(stream);
        }

        /// <summary>
        /// Recipient strings may be null or hold several addresses separated by semicolons. The
        /// using block closes attachment files and the client even when a step throws.
        /// </summary>
        public static void SendHtmlMessage
        (
            string from,
            string to,
            string cc,
            string bcc,
            string subject,
            string rawText,
            string htmlText,
            IEnumerable<HtmlMailImage> images,
            IEnumerable<FileAttachment> attachments,
            MailSenderIdentity identity
        )
        {
            using (var mail = new Mail ())
            {
                mail.DefineSubject (subject);
                // Line endings are normalised to CRLF by removing every \r and then expanding \n.
                // For example, "x\r\ny\rz" becomes "x\r\nyz", so a lone \r is dropped rather than
                // becoming a break. rawText must not be null.
                mail.DefineBody (rawText.Replace("\r", "").Replace("\n", "\r\n"));
                mail.DefineHtmlBody (htmlText, images);

                // The list is split on ';', each part is trimmed, and empty parts are skipped. For
                // example, "a; ;b" yields a and b, and null yields nothing.
                foreach (var t in (to ?? "").Split(';').Select(r => r.Trim()).Where(r => r.Length > 0))
                {
                    mail.AddTo(t);
                }

                foreach (var t in (cc ?? "").Split(';').Select(r => r.Trim()).Where(r => r.Length > 0))
                {
                    mail.AddCC(t);
                }

                foreach (var t in (bcc ?? "").Split(';').Select(r => r.Trim()).Where(r => r.Length > 0))
                {
                    mail.AddBcc(t);
                }

                if (attachments != null)
                {
                    foreach (var attachment in attachments)
                    {
                        mail.AddFileAttachment(attachment.Path, attachment.Name, attachment.MimeType);
                    }
                }

                // Sender and server are set last, after every To address has passed the MX check,
                // so a bad address throws before any connection is made.
                mail.DefineFrom (from);
                mail.DefineDefaultSmtpServer(identity);
                mail.Send ();
            }
        }

        /// <summary>
        /// Runs the same sequence as SendHtmlMessage without the HTML view, so the message has a
        /// single text/plain alternate view.
        /// </summary>
        public static void SendTextMessage
        (
            string from,
            string to,
            string cc,
            string bcc,
            string subject,
            string rawText,
            IEnumerable<FileAttachment> attachments,
            MailSenderIdentity identity
        )
        {
            using (var mail = new Mail())
            {
                mail.DefineSubject(subject);

                mail.DefineBody(rawText.Replace("\r", "").Replace("\n", "\r\n"));

                foreach (var t in (to ?? "").Split(';').Select(r => r.Trim()).Where(r => r.Length > 0))
                {
                    mail.AddTo(t);
                }

                foreach (var t in (cc ?? "").Split(';').Select(r => r.Trim()).Where(r => r.Length > 0))
                {
                    mail.AddCC(t);
                }

                foreach (var t in (bcc ?? "").Split(';').Select(r => r.Trim()).Where(r => r.Length > 0))
                {
                    mail.AddBcc(t);
                }

                if (attachments != null)
                {
                    foreach (var attachment in attachments)
                    {
                        mail.AddFileAttachment(attachment.Path, attachment.Name, attachment.MimeType);
                    }
                }

                mail.DefineFrom (from);
                mail.DefineDefaultSmtpServer(identity);

                mail.Send ();
            }
        }

        /// <summary>
        /// Null or empty input is returned unchanged.
        /// </summary>
        public static string EncodeHtmlText(string sourceText)
        {
            if (!string.IsNullOrEmpty(sourceText))
            {
                // 0xFEFF is the Unicode byte order mark; a leading one, as left by some file
                // reads, is removed.
                if (sourceText[0] == 0xfeff)
                {
                    sourceText = sourceText.Substring(1);
                }

                // This runs before the character rules, which produce only entities listed in the
                // table, so "&nbsp;" is never created again afterwards.
                sourceText = sourceText.Replace("&nbsp;", "&#160;");

                foreach (var rule in Mail.GetReplacementRules())
                {
                    // Each rule maps an entity to its character, and the replacement goes from
                    // character to entity. For example, "é" becomes "&eacute;".
                    sourceText = sourceText.Replace(rule.Value, rule.Key);
                }

                // Only these exact lowercase tags without attributes are swapped for their
                // semantic equivalents.
                sourceText = sourceText.Replace("<b>", "<strong>");
                sourceText = sourceText.Replace("</b>", "</strong>");
                sourceText = sourceText.Replace("<i>", "<em>");
                sourceText = sourceText.Replace("</i>", "</em>");
            }

            return sourceText;
        }

        public static string GetImageMimeType(string ext)
        {
            // The match is exact and case-sensitive, so DefineHtmlBody lowercases the extension
            // first. An unknown extension returns null.
            switch (ext)
            {
                case ".png": return "image/png";
                case ".jpg": return "image/jpeg";
                case ".gif": return "image/gif";
            }

            return null;
        }

        private static IEnumerable<KeyValuePair<string, string>> GetReplacementRules()
        {
            var documentation = new string[]
            {
                "Œ    Capital OE diphtong (ligature) ('&OElig;')",
                "œ    Small oe diphtong (ligature) ('&oelig;')",
                "À    Capital A, grave accent ('&Agrave;')",
                "Á    Capital A, acute accent ('&Aacute;')",
                "Â    Capital A, circumflex accent ('&Acirc;')",
                "Ã    Capital A, tilde ('&Atilde;')",
                "Ä    Capital A, dieresis or umlaut mark ('&Auml;')",
                "Å    Capital A, ring ('&Aring;')",
                "Æ    Capital AE dipthong (ligature) ('&AElig;')",
                "Ç    Capital C, cedilla ('&Ccedil;')",
                "È    Capital E, grave accent ('&Egrave;')",
                "É    Capital E, acute accent ('&Eacute;')",
                "Ê    Capital E, circumflex accent ('&Ecirc;')",
                "Ë    Capital E, dieresis or umlaut mark ('&Euml;')",
                "Ì    Capital I, grave accent ('&Igrave;')",
                "Í    Capital I, acute accent ('&Iacute;')",
                "Î    Capital I, circumflex accent ('&Icirc;')",
                "Ï    Capital I, dieresis or umlaut mark ('&Iuml;')",
                "Ð    Capital Eth, Icelandic ('&ETH;')",
                "Ñ    Capital N, tilde ('&Ntilde;')",
                "Ò    Capital O, grave accent ('&Ograve;')",
                "Ó    Capital O, acute accent ('&Oacute;')",
                "Ô    Capital O, circumflex accent ('&Ocirc;')",
                "Õ    Capital O, tilde ('&Otilde;')",
                "Ö    Capital O, dieresis or umlaut mark ('&Ouml;')",
                "Ø    Capital O, slash ('&Oslash;')",
                "Ù    Capital U, grave accent ('&Ugrave;')",
                "Ú    Capital U, acute accent ('&Uacute;')",
                "Û    Capital U, circumflex accent ('&Ucirc;')",
                "Ü    Capital U, dieresis or umlaut mark ('&Uuml;')",
                "Ý    Capital Y, acute accent ('&Yacute;')",
                "Þ    Capital THORN, Icelandic ('&THORN;')",
                "ß    Small sharp s, German (sz ligature) ('&szlig;')",
                "à    Small a, grave accent ('&agrave;')",
                "á    Small a, acute accent ('&aacute;')",
                "â    Small a, circumflex accent ('&acirc;')",
                "ã    Small a, tilde ('&atilde;')",
                "ä    Small a, dieresis or umlaut mark ('&auml;')",
                "å    Small a, ring ('&aring;')",
                "æ    Small ae dipthong (ligature) ('&aelig;')",
                "ç    Small c, cedilla ('&ccedil;')",
                "è    Small e, grave accent ('&egrave;')",
                "é    Small e, acute accent ('&eacute;')",
                "ê    Small e, circumflex accent ('&ecirc;')",
                "ë    Small e, dieresis or umlaut mark ('&euml;')",
                "ì    Small i, grave accent ('&igrave;')",
                "í    Small i, acute accent ('&iacute;')",
                "î    Small i, circumflex accent ('&icirc;')",
                "ï    Small i, dieresis or umlaut mark ('&iuml;')",
                "ð    Small eth, Icelandic ('&eth;')",
                "ñ    Small n, tilde ('&ntilde;')",
                "ò    Small o, grave accent ('&ograve;')",
                "ó    Small o, acute accent ('&oacute;')",
                "ô    Small o, circumflex accent ('&ocirc;')",
                "õ    Small o, tilde ('&otilde;')",
                "ö    Small o, dieresis or umlaut mark ('&ouml;')",
                "ø    Small o, slash ('&oslash;')",
                "ù    Small u, grave accent ('&ugrave;')",
                "ú    Small u, acute accent ('&uacute;')",
                "û    Small u, circumflex accent ('&ucirc;')",
                "ü    Small u, dieresis or umlaut mark ('&uuml;')",
                "ý    Small y, acute accent ('&yacute;')",
                "þ    Small thorn, Icelandic ('&thorn;')",
                "ÿ    Small y, dieresis or umlaut mark ('&yuml;')",
                "€    Euro currenty sign ('&euro;')",
                "«    Left angle quote ('&laquo;')",
                "»    Right angle quote ('&raquo;')",
                "–    En dash ('&ndash;')",
                "—    Em dash ('&mdash;')"
            };

            // The table is parsed lazily on every call. Each yielded pair is keyed by the entity,
            // and its value is the line's first character.
            foreach (var line in documentation)
            {
                // For "é    Small e, acute accent ('&eacute;')", the symbol is the text between ('
                // and '), which is &eacute;, and the text is é. A line lacking either marker is
                // skipped.
                int i = line.IndexOf("('");
                int j = line.IndexOf("')");

                if (i > 0 && j > i)
                {
                    string text   = line.Substring(0, 1);
                    string symbol = line.Substring(i+2, j-i-2);
                    yield return new KeyValuePair<string, string>(symbol, text);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Attachment streams and the message are released through Close before the client, so no
        /// open file outlives this object.
        /// </summary>
        public void Dispose()
        {
            this.Close();
            this.client.Dispose();
        }

        private void Close()
        {
            // Streams are closed and the list emptied, so a second Close does not touch them
            // again.
            this.streams.ForEach(stream => stream.Close());
            this.streams.Clear();

            this.message.Dispose();
            // A new message replaces the disposed one so that the object can build another mail
            // after ClearMessage.
            this.message = new MailMessage();
        }

        #endregion

        private readonly List<Stream> streams;
        private readonly Encoding encoding;
        private readonly SmtpClient client;
        private readonly CredentialCache credentials;
        /// <summary>
        /// This field is not readonly because Close replaces the message.
        /// </summary>
        private MailMessage message;

    }
}
