/*
 * Maps each MailSenderIdentity to a fixed SMTP server and account by calling DefineSmtpServer and
 * then DefineCredentials on any ISmtpSettings, such as Mail.
 */
using System;


namespace Quanotra.Mail
{
    public static class SmtpSettingsExtensions
    {
        /// <summary>
        /// Configures the <see cref="ISmtpSettings"/> to use the specified server.
        /// </summary>
        /// <param name="that">The <see cref="ISmtpSettings"/> to configure.</param>
        /// <param name="identity">The identity.</param>
        /// <exception cref="NotSupportedException">Thrown if the identity is
        /// not supported.</exception>
        public static void DefineDefaultSmtpServer(this ISmtpSettings that, MailSenderIdentity identity)
        {
            // Every identity shown uses port 587, which Mail.DefineSmtpServer turns into EnableSsl
            // = true. A value outside the enum's five members, such as (MailSenderIdentity)7,
            // reaches default and throws NotSupportedException.
            switch (identity)
            {
                // Daemon and Test fall through to the same server and account.
                case MailSenderIdentity.Daemon:
                case MailSenderIdentity.Test:
                    that.DefineSmtpServer("mail.infomaniak.ch", 587);
                    that.DefineCredentials("test@sender.example", "<smtp-password-test>");
                    break;

                case MailSenderIdentity.Ticket:
                    that.DefineSmtpServer("mail.infomaniak.ch", 587);
                    that.DefineCredentials("ticket@sender.example", "<smtp-password-ticket>");
                    break;

                case MailSenderIdentity.Bulletin:
                    that.DefineSmtpServer("mail.infomaniak.ch", 587);
                    that.DefineCredentials("bulletin@sender.example", "<smtp-password-bulletin>");
                    break;

                // This is the only case that uses a different host from the others.
                case MailSenderIdentity.BulletinAmazon:
                    that.DefineSmtpServer("email-smtp.eu-west-1.amazonaws.com", 587);
                    that.DefineCredentials("<aws-ses-access-key-id>", "<aws-ses-secret-key>");
                    break;

                default:
                    throw new NotSupportedException(string.Format("{0} not supported", identity));
            }
        }
    }
}
