/*
 * Builds and sends one SMTP message through a reusable wrapper around MailMessage and SmtpClient.
 * Callers define subject, bodies, recipients and attachments on the current message, then server
 * and credentials, then send. Credentials must come before the message id, because they set the
 * sender id that the id is built from. The HTML path rewrites local image sources to cid: links,
 * encodes the text and attaches the files as linked resources. File streams opened for attachments
 * are kept so ClearMessage or Dispose can close them and start a fresh message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;

using Quanotra.Net;

namespace Quanotra.Mail
{
	public sealed class Mail : IDisposable, ISmtpSettings
	{
		/// <summary>
		/// UTF-8 is used for subject, headers, addresses, body and text attachments; the HTML views
		/// set their own UTF-8 charset.
		/// </summary>
		public Mail()
		{
			this.encoding = Encoding.UTF8;
			this.message  = new MailMessage ();
			this.streams  = new List<Stream> ();
			this.client   = new SmtpClient ();
			this.credentials = new CredentialCache ();

			this.message.SubjectEncoding = this.encoding;
			this.message.HeadersEncoding = this.encoding;
		}

		/// <summary>
		/// Only port 587 switches SSL on; any other port leaves EnableSsl as it already was on this
		/// client.
		/// </summary>
		public void DefineSmtpServer(string server, int port)
		{
			this.client.Host = server;
			this.client.Port = port;
			this.client.DeliveryMethod = SmtpDeliveryMethod.Network;

			if (port == 587)
			{
				this.client.EnableSsl = true;
			}
		}

		/// <summary>
		/// The user name is also kept as the sender id, so DefineMessageId can only run after this
		/// call.
		/// </summary>
		public void DefineCredentials(string username, string password)
		{
			this.client.UseDefaultCredentials = false;
			this.client.Credentials = new NetworkCredential (username, password);
			this.messageSenderId = username;
		}

		public void Send()
		{
			this.client.Send (this.message);
		}

		/// <summary>
		/// Closes attachment streams and replaces the message with an empty one; server,
		/// credentials and sender id stay set, so the same object can send another message.
		/// </summary>
		public void ClearMessage()
		{
			this.Close ();
		}

		public void DefineFrom(string address)
		{
			this.message.From = new MailAddress (address, null, this.encoding);
		}

		public void DefineSubject(string subject)
		{
			this.message.Subject = subject;
			this.message.SubjectEncoding = this.encoding;
		}

		public void DefineBody(string body)
		{
			// The text is the message Body, the first alternative before any HTML view: Mono's
			// SmtpClient drops the section start of body-less alternate views beside attachments.
			this.message.Body = body;
			this.message.BodyEncoding = this.encoding;
		}

		public void DefineHtmlBody(Stream stream)
		{
			// This stream is not added to the tracked streams, so Close does not close it.
			var view = new AlternateView (stream, "text/html; charset=UTF-8");
			this.message.AlternateViews.Add (view);
		}

		public void DefineHtmlBody(string source, params HtmlMailImage[] images)
		{
			this.DefineHtmlBody (source, images as IEnumerable<HtmlMailImage>);
		}


		/// <summary>
		/// Each img src value is classified: cid: values are left alone, values starting with http
		/// stay remote links, and any other value is taken as a local file path, checked for
		/// existence and a known extension, and rewritten in place. Example: img src="logo.png"
		/// becomes img src="cid:logo.png" and logo.png is queued as a png resource.
		/// </summary>
		public void DefineHtmlBody(string body, IEnumerable<HtmlMailImage> images)
		{
			var imageList = new List<HtmlMailImage> ();

			int pos = -1;
			while (true)
			{
				// Searching from pos+1 moves past the previous hit; the loop ends when no further
				// img src=" appears.
				pos = body.IndexOf ("img src=\"", pos+1);

				if (pos < 0)
				{
					break;
				}

				// 9 is the length of img src=" so nameStart points at the first character of the
				// value.
				int nameStart = pos + 9;
				// If there is no closing quote, nameEnd is -1 and Substring throws
				// ArgumentOutOfRangeException.
				int nameEnd = body.IndexOf ('"', nameStart);

				string name = body.Substring (nameStart, nameEnd-nameStart);
				if (name.StartsWith ("cid:"))
				{
					pos = nameEnd + 1;
					continue;
				}
				if (!name.StartsWith ("http"))
				{
					body = body.Substring (0, nameStart) + "cid:" + body.Substring (nameStart);
					// The inserted cid: shifts the closing quote four characters right; without
					// this the next search would restart inside the value.
					nameEnd += "cid:".Length;

					// Lowercasing lets .PNG or .Jpg match GetImageMimeType. File.Exists resolves a
					// relative name against the current directory, and a missing file is reported
					// before the extension is checked.
					string ext = Path.GetExtension (name).ToLowerInvariant ();

					if (!File.Exists (name))
					{
						throw new System.ArgumentException ("Image pas trouvée: " + name);
					}

					string mimeType = GetImageMimeType (ext);

					if (mimeType == null)
					{
						throw new System.ArgumentException ("Nom d'image incorrect, extension non reconnue: " + name);
					}

					imageList.Add (new HtmlMailImage (name, name, mimeType));
				}

				pos = nameEnd + 1;
			}

			// Encoding runs on the already rewritten body, so cid: links stay while entities and b
			// or i tags are converted.
			var view = AlternateView.CreateAlternateViewFromString (Mail.EncodeHtmlText (body), Encoding.UTF8, "text/html");

			if (images != null)
			{
				// Caller-supplied images follow the ones found in the body; all of them become
				// Base64 linked resources of this single view.
				imageList.AddRange (images);
			}

			foreach (var image in imageList)
			{
				view.LinkedResources.Add (new LinkedResource (image.Path, image.MimeType)
				{
					ContentId = image.ContentId,
					TransferEncoding = TransferEncoding.Base64
				});
			}

			this.message.AlternateViews.Add (view);
		}

		public void DefineMessageId(Guid msgid)
		{
			if (string.IsNullOrEmpty (this.messageSenderId))
			{
				throw new System.InvalidOperationException ("Define credentials first");
			}

			var headerValue = this.GetMessageIdHeaderValue (msgid);
			this.message.Headers.Add ("Message-Id", $"<{headerValue}>");
		}

		public void AddTo(string address)
		{
			// The recipient is accepted only if its host has an MX record. The lookup is waited on
			// synchronously, so AddTo blocks on DNS; CC and Bcc addresses get no such check.
			var host = DnsEmailResolver.GetHostFromAddress (address);
			bool ok = DnsEmailResolver.Instance.ValidateMXRecord (host).Result;
			if (ok)
			{
				this.message.To.Add (new MailAddress (address, null, this.encoding));
			}
			else
			{
				throw new System.InvalidOperationException ($"{address} cannot be validated; no MX record found in DNS");
			}
		}

		public void AddCC(string address)
		{
			this.message.CC.Add (new MailAddress (address, null, this.encoding));
		}

		public void AddBcc(string address)
		{
			this.message.Bcc.Add (new MailAddress (address, null, this.encoding));
		}

		public void AddTextAttachment(string text, string name)
		{
			var attachment = Attachment.CreateAttachmentFromString (text, name, this.encoding, "text/plain");
			this.message.Attachments.Add (attachment);
		}

		public void AddFileAttachment(string path, string name, string mediaType)
		{
			// The file is opened at once, so a missing file throws here; the stream is tracked
			// until Close or Dispose.
			var stream = new FileStream (path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			var attachment = new Attachment (stream, name, mediaType);
			this.message.Attachments.Add (attachment);
			this.streams.Add (stream);
		}

		public static void SendHtmlMessage(string from, string to, string cc, string bcc,
				   string subject, string rawText, string htmlText,
				   IEnumerable<HtmlMailImage> images,
				   IEnumerable<FileAttachment> attachments,
				   MailSenderIdentity identity,
				   Guid msgid)
		{
			using (var mo = new Mail ())
			{
				mo.DefineSubject (subject);
				// Line endings become CRLF: every CR is dropped and each LF becomes CRLF, so
				// "a\r\nb\rc" turns into "a\r\nbc". A null rawText throws here.
				mo.DefineBody (rawText.Replace ("\r", "").Replace ("\n", "\r\n"));
				mo.DefineHtmlBody (htmlText, images);

				// Lists are semicolon-separated; entries are trimmed and blanks skipped, so "a@x;
				// ;b@y;" adds two recipients and a null list adds none.
				foreach (var t in (to ?? "").Split (';').Select (t => t.Trim ()).Where (t => t.Length > 0))
				{
					mo.AddTo (t);
				}

				foreach (var t in (cc ?? "").Split (';').Select (t => t.Trim ()).Where (t => t.Length > 0))
				{
					mo.AddCC (t);
				}

				foreach (var t in (bcc ?? "").Split (';').Select (t => t.Trim ()).Where (t => t.Length > 0))
				{
					mo.AddBcc (t);
				}

				if (attachments != null)
				{
					foreach (var attachment in attachments)
					{
						mo.AddFileAttachment (attachment.Path, attachment.Name, attachment.MimeType);
					}
				}

				mo.DefineFrom (from);
				// Server setup must come before DefineMessageId, since DefineDefaultSmtpServer
				// supplies the credentials and with them the sender id.
				mo.DefineDefaultSmtpServer (identity);
				mo.DefineMessageId (msgid);

				mo.Send ();
			}
		}

		/// <summary>
		/// Same sequence as SendHtmlMessage, without the HTML view and without a Message-Id header.
		/// </summary>
		public static void SendTextMessage(string from, string to, string cc, string bcc,
										   string subject, string rawText,
										   IEnumerable<FileAttachment> attachments,
										   MailSenderIdentity identity)
		{
			using (var mo = new Mail ())
			{
				mo.DefineSubject (subject);
				mo.DefineBody (rawText.Replace ("\r", "").Replace ("\n", "\r\n"));

				foreach (var t in (to ?? "").Split (';').Select (t => t.Trim ()).Where (t => t.Length > 0))
				{
					mo.AddTo (t);
				}

				foreach (var t in (cc ?? "").Split (';').Select (t => t.Trim ()).Where (t => t.Length > 0))
				{
					mo.AddCC (t);
				}

				foreach (var t in (bcc ?? "").Split (';').Select (t => t.Trim ()).Where (t => t.Length > 0))
				{
					mo.AddBcc (t);
				}

				if (attachments != null)
				{
					foreach (var attachment in attachments)
					{
						mo.AddFileAttachment (attachment.Path, attachment.Name, attachment.MimeType);
					}
				}

				mo.DefineFrom (from);
				mo.DefineDefaultSmtpServer (identity);

				mo.Send ();
			}
		}

		public static string EncodeHtmlText(string sourceText)
		{
			if (!string.IsNullOrEmpty (sourceText))
			{
				// 0xfeff is the byte-order mark; a leading one is removed so it does not reach the
				// HTML view.
				if (sourceText[0] == 0xfeff)
				{
					sourceText = sourceText.Substring (1);
				}

				// &nbsp; is turned into its numeric form before the named entities below are
				// replaced.
				sourceText = sourceText.Replace ("&nbsp;", "&#160;");

				foreach (var pair in Mail.GetReplacementRules ())
				{
					// Named entities become literal characters, carried by the UTF-8 view. For
					// example, "&eacute;t&eacute;" becomes "été". Matching is case-sensitive, so
					// &Eacute; and &eacute; map separately.
					sourceText = sourceText.Replace (pair.Value, pair.Key);
				}

				// Only these exact lowercase tags without attributes are replaced; <B> or <b
				// class="x"> stay as they are.
				sourceText = sourceText.Replace ("<b>", "<strong>");
				sourceText = sourceText.Replace ("</b>", "</strong>");

				sourceText = sourceText.Replace ("<i>", "<em>");
				sourceText = sourceText.Replace ("</i>", "</em>");
			}

			return sourceText;
		}

		public static string GetImageMimeType(string ext)
		{
			// Matching is exact, so callers pass a lowercased extension with its dot; .jpeg or any
			// other extension yields null.
			switch (ext)
			{
				case ".png":
					return "image/png";

				case ".jpg":
					return "image/jpeg";

				case ".gif":
					return "image/gif";
			}

			return null;
		}

		/// <summary>
		/// Each row starts with the character and ends with its entity inside (' and '). The parser
		/// yields the entity as Key and the character as Value, and EncodeHtmlText replaces Value
		/// with Key, so the code swaps literal characters for entities: "été" becomes
		/// "&amp;eacute;t&amp;eacute;".
		/// </summary>
		private static IEnumerable<KeyValuePair<string, string>> GetReplacementRules()
		{
			var source = new string[]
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
				"—    Em dash ('&mdash;')",
			};

			foreach (var item in source)
			{
				// begin > 0 keeps the leading character out of the entity span; rows lacking
				// either marker are skipped. Example: the é row yields Key &eacute; and Value é.
				int begin = item.IndexOf ("('");
				int end   = item.IndexOf ("')");

				if (begin > 0 && end > begin)
				{
					string character = item.Substring (0, 1);
					string entity = item.Substring (begin+2, end-begin-2);
					yield return new KeyValuePair<string, string> (entity, character);
				}
			}
		}

		/// <summary>
		/// Gets the Message-Id header value. The messageSenderId is the credential, in the
		/// form username@fqdn; the result is built as message-guid+username@fqdn.
		/// </summary>
		private string GetMessageIdHeaderValue(Guid messageId)
		{
			// A sender id without @ has no user and domain halves to split, so it throws instead
			// of building a header.
			var indexOfAt = this.messageSenderId.IndexOf ('@');

			if (indexOfAt < 0)
			{
				throw new System.InvalidOperationException ("Cannot create message sender ID; malformed credential provided");
			}

			var username = this.messageSenderId.Substring (0, indexOfAt);
			var fqdn = this.messageSenderId.Substring (indexOfAt + 1);
			var guid = messageId.ToString ("d");

			return $"{guid}+{username}@{fqdn}";
		}

		public void Dispose()
		{
			// Close swaps in a new MailMessage, then the client is disposed.
			this.Close ();
			this.client.Dispose ();
		}

		private void Close()
		{
			// Streams are closed before the message is disposed, and the list is cleared so a
			// later Close does not touch them again.
			this.streams.ForEach (stream => stream.Close ());
			this.streams.Clear ();

			this.message.Dispose ();
			this.message = new MailMessage ();
		}

		/// <summary>
		/// FileStreams opened by AddFileAttachment; this object closes them in Close.
		/// </summary>
		private readonly List<Stream> streams;
		private readonly Encoding encoding;
		private readonly SmtpClient client;
		private readonly CredentialCache credentials;

		/// <summary>
		/// Not readonly because Close replaces it with a fresh instance.
		/// </summary>
		private MailMessage message;
		/// <summary>
		/// Set by DefineCredentials; null until then, which DefineMessageId rejects.
		/// </summary>
		private string messageSenderId;
	}
}
