// Stands in for the device mail composer: logged only.
using UnityEngine;

public static class SendMail
{
	public static void EmailUs(string subject, string body)
	{
		Debug.Log("SendMail.EmailUs " + subject + " / " + body);
	}
}
