/*
 * Defines the contract for setting an SMTP server, its port and login credentials.
 */
namespace Quanotra.Mail
{
	public interface ISmtpSettings
	{
		void DefineSmtpServer(string server, int port);
		void DefineCredentials(string username, string password);
	}
}
