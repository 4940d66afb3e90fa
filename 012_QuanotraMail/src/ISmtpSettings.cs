namespace Quanotra.Mail
{
    /// <summary>
    /// The <c>ISmtpSettings</c> interface describes the SMTP configuration to
    /// use to send e-mails.
    /// </summary>
    public interface ISmtpSettings
    {
        /// <summary>
        /// Defines the SMTP server to use.
        /// </summary>
        /// <param name="server">The server host name.</param>
        /// <param name="port">The port number to use.</param>
        void DefineSmtpServer(string server, int port);

        /// <summary>
        /// Defines the credentials to use for authentication on the server.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        void DefineCredentials(string username, string password);
    }
}
