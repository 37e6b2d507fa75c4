using UnityEngine;

public class ShareApp : MonoBehaviour {

	/// <summary>
	/// Text for share content, which shareText sends as a mail's subject and body.
	/// </summary>
	private string subject = "Police Car Pursuit in City - Crime Racing Games 3d : ";
	private string body = "https://play.google.com/store/apps/developer?id=Telvozo+Tech";

	public void shareText(){
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body));
	}

	public void more(){
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Obvetra");
	}

	public void rateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.obvetra.police.car.pursuitcrimecity");
	}
}
