using System.Net.Mail;

namespace SqlTools
{
	/// <summary>
	/// Sends a short message with a carbon copy through the given SMTP server.
	/// </summary>
	public class Mail
	{
		public static void CreateCopyMessage(string server)
		{
			MailMessage message = new MailMessage("sqltools@localhost", "user@localhost", "SqlTools", "Copy message");
			message.CC.Add("copy@localhost");
			new SmtpClient(server).Send(message);
		}
	}
}
