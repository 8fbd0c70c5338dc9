using UnityEngine;

public class home : MonoBehaviour {
	public static int starCount;
	public static int moneyCount;
	public static int modeNumber;

	// The mode buttons are named 1 to 4; the click has left the pressed one's name in BtnName.
	void OnModeBtnClick () {
		SoundController.Static.btnSound ();
		modeNumber = int.Parse (UISprite.BtnName);
	}
}
