/*
 * Maps each sender identity to an SMTP host, port and account on any ISmtpSettings target. Daemon
 * and Test share one account, BulletinAmazon uses a different host, and an identity with no case
 * throws NotSupportedException.
 */
using System;

namespace Quanotra.Mail
{
	public static class SmtpSettingsExtensions
	{
		public static void DefineDefaultSmtpServer(this ISmtpSettings that, MailSenderIdentity identity)
		{
			switch (identity)
			{
				case MailSenderIdentity.Daemon:
				case MailSenderIdentity.Test:
					// Every case uses port 587, which on Mail turns SSL on; the server is set
					// before the credentials, which on Mail also become the message sender id.
					that.DefineSmtpServer ("mail.infomaniak.ch", 587);
					that.DefineCredentials ("test@sender.example", "<SMTP_TEST_PASSWORD>");
					break;

				case MailSenderIdentity.Ticket:
					that.DefineSmtpServer ("mail.infomaniak.ch", 587);
					that.DefineCredentials ("ticket@sender.example", "<SMTP_TICKET_PASSWORD>");
					break;

				case MailSenderIdentity.Bulletin:
					that.DefineSmtpServer ("mail.infomaniak.ch", 587);
					that.DefineCredentials ("bulletin@sender.example", "<SMTP_BULLETIN_PASSWORD>");
					break;

				case MailSenderIdentity.BulletinAmazon:
					that.DefineSmtpServer ("email-smtp.eu-west-1.amazonaws.com", 587);
					that.DefineCredentials ("<AWS_SES_ACCESS_KEY_ID>", @"<AWS_SES_SMTP_PASSWORD>");
					break;

				default:
					throw new NotSupportedException ($"{identity} not supported");
			}
		}
	}
}
