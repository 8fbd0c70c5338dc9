/*
 * Mails the player's typed feedback over SMTP and closes the feedback and rate-us panels, or
 * toggles a child text object off and on when nothing was typed.
 */
using UnityEngine;

public class rateUs_feedBack : MonoBehaviour
{
	public GameObject rate_us_prompt_new;
	public string smtpHost = "smtpout.secureserver.net";
	public int smtpPort = 3535;
	public static string FeedBack = "";

	/// <summary>
	/// Clears the static text each time the panel is shown, so an old message is not carried over.
	/// </summary>
	void OnEnable(){
		FeedBack = "";
	}

	// Use this for initialization
	void Start ()
	{
	}

	private void SendEmail (GameObject g)
	{
		FeedBack = transform.FindChild ("Panel/mail_box/Label").GetComponent<UILabel> ().text;
		// The placeholder text counts as empty, so it is never mailed.
		if (FeedBack.Length > 0 && FeedBack != "Press here to Write") {
			System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage ();
			
			mail.From = new System.Net.Mail.MailAddress ("support@veldeno.com");
			mail.To.Add ("support@veldeno.com");
			mail.Subject = "City Transporter/Android";
			mail.Body = FeedBack;

			System.Net.Mail.SmtpClient smtpServer = new System.Net.Mail.SmtpClient (smtpHost);
			
			smtpServer.Port = smtpPort;
			smtpServer.Credentials = new System.Net.NetworkCredential ("support@veldeno.com", "YOUR_SMTP_PASSWORD");
			smtpServer.EnableSsl = true;
			// SmtpClient.Timeout is in milliseconds, so this allows 1000 seconds.
			smtpServer.Timeout = 1000000;
			smtpServer.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
			
			// The mail goes out on its own thread, so a slow server does not hold the game.
			new System.Threading.Thread (() => {
				try {
					smtpServer.Send (mail);
					Debug.Log ("success");
				} catch (System.Exception ex) {
					Debug.Log ("Error" + ex);
				}
			}).Start ();
			// Both panels close right after the thread starts, without waiting for the send
			// result, which only reaches the log.
			this.gameObject.SetActive (false);
			rate_us_prompt_new.SetActive (false);

		} else {
			// Turning the child off and on again re-runs its OnEnable handlers, even if it was
			// already showing.
			g.transform.FindChild ("feedBackText").gameObject.SetActive (false);
			g.transform.FindChild ("feedBackText").gameObject.SetActive (true);
		}
	}
}
