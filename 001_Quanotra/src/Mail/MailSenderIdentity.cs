namespace Quanotra.Mail
{
	/// <summary>
	/// Les identités existantes pour l'envoi de courriels
	/// </summary>
	public enum MailSenderIdentity
	{
		/// <summary>
		/// Identité de l'expéditeur pour le bulletin
		/// </summary>
		Bulletin,
		/// <summary>
		/// Identité de l'expéditeur pour le bulletin amazon
		/// </summary>
		BulletinAmazon,
		/// <summary>
		/// Daemon. La valeur 2 doit être conservée pour que le reste fonctionne correctement
		/// </summary>
		Daemon,
		/// <summary>
		/// Identité de l'expéditeur pour les emails de test
		/// </summary>
		Test,
		/// <summary>
		/// Identité de l'expéditeur pour le SAV
		/// </summary>
		Ticket
	}
}
