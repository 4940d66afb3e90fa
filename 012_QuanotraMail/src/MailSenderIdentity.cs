namespace Quanotra.Mail
{
    /// <summary>
    /// The <see cref="MailSenderIdentity"/> enumeration describes the
    /// sender identities we can use for e-mail messages.
    /// </summary>
    public enum MailSenderIdentity
    {
        /// <summary>
        /// The SMTP relay is the bulletin server.
        /// </summary>
        Bulletin,

        /// <summary>
        /// The SMTP relay is the Amazon Web Services SES.
        /// </summary>
        BulletinAmazon,

        /// <summary>
        /// This identity must be used from internal services only. 
        /// If requested from some client machine, the SMTP relay will
        /// refuse the e-mails.
        /// </summary>
        Daemon,

        /// <summary>
        /// The sender is a technical user account to test SMTP connexion.
        /// </summary>
        Test,

        /// <summary>
        /// The sender is a technical user account to RT queues.
        /// </summary>
        Ticket,
    }
}
