using UnityEngine;

public class ShareApp : MonoBehaviour {

	/// <summary>
	/// Text for share content. shareText is empty, so these values are not read by the shown code.
	/// </summary>
	private string subject = "Police Car Pursuit in City - Crime Racing Games 3d : ";
	private string body = "https://play.google.com/store/apps/developer?id=Telvozo+Tech";

	public void shareText(){
	}

	public void more(){
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Obvetra");
	}

	public void rateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.obvetra.police.car.pursuitcrimecity");
	}
}
