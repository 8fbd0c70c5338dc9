/*
 * Drives the home scene through the test host. Each test starts from a fresh player, sets
 * PlayerPrefs, loads "home" with HomeScene.Build and then acts as the player. It sends button
 * messages to the "manager" object and runs 0.02 s frames. It then checks labels, saved prefs,
 * which panels are showing and which level gets loaded. Store requests are read back from
 * Prime31.GoogleIAB.requests, and feedback mail goes to a local MailServer or to a listener that
 * never answers.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class HomeTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so FreshStart runs before every test and resets
	/// the engine, the queued store requests and the game's statics.
	/// </summary>
	public HomeTests () {
		Host.FreshStart ();
	}

	/// <summary>
	/// Reads activeSelf, so a lit star counts even while its button's page is hidden.
	/// </summary>
	static bool Shines (GameObject button, int n) {
		return button.transform.Find ("stars/s" + n + "_shine").gameObject.activeSelf;
	}

	/// <summary>
	/// A button counts as open only when its collider is enabled and its "lock" child is hidden, so
	/// both have to agree.
	/// </summary>
	static bool Open (GameObject button) {
		return button.GetComponent<BoxCollider> ().enabled && !button.transform.Find ("lock").gameObject.activeSelf;
	}

	[Fact]
	public void FirstStartSavesDefaultsAndSecondStartReadsThemBack () {
		Host.Load ("home", HomeScene.Build);
		manager home = Host.Find<manager> ("manager");
		Assert.Equal ("10", Host.Find<UILabel> ("TotalStars").text);
		Assert.Equal ("1000", Host.Find<UILabel> ("TotalCash").text);
		Assert.Equal (1000, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("CarHealth"));
		Assert.Equal (1f, Host.Find<UISlider> ("progress_bartruck").value);
		foreach (GameObject[] mode in new GameObject[][] { home.levelBtnMode1, home.levelBtnMode2, home.levelBtnMode3, home.levelBtnMode4 }) {
			Assert.True (Open (mode[0]));
			Assert.False (Open (mode[1]));
			Assert.False (Shines (mode[0], 1));
		}

		// This is the second start's save. Mode 2 has its first three levels unlocked, level 0 has
		// 3 stars and level 1 has 1 star.
		PlayerPrefs.SetInt ("total_money", 4200);
		PlayerPrefs.SetFloat ("CarHealth", 0.5f);
		PlayerPrefsX.SetIntArray ("NoOfStars_2", new int[] { 3, 1, 0, 0, 0, 0, 0, 0, 0, 0 });
		PlayerPrefsX.SetBoolArray ("isLevelUnockMode2", new bool[] { true, true, true, false, false, false, false, false, false, false });
		Host.Load ("home", HomeScene.Build);
		home = Host.Find<manager> ("manager");
		Assert.Equal ("4200", Host.Find<UILabel> ("TotalCash").text);
		Assert.Equal (0.5f, Host.Find<UISlider> ("progress_barCAr").value);
		Assert.True (Open (home.levelBtnMode2[2]));
		Assert.False (Open (home.levelBtnMode2[3]));
		Assert.False (Open (home.levelBtnMode1[1]));
		Assert.True (Shines (home.levelBtnMode2[0], 3));
		Assert.True (Shines (home.levelBtnMode2[1], 1));
		Assert.False (Shines (home.levelBtnMode2[1], 2));
	}

	// A home screen over saved cash, health and stars, faded in.
	static void Home (int cash, float car, float truck, int stars) {
		PlayerPrefs.SetInt ("total_money", cash);
		PlayerPrefs.SetFloat ("CarHealth", car);
		PlayerPrefs.SetFloat ("TruckHealth", truck);
		PlayerPrefs.SetInt ("total_stars", stars);
		Host.Load ("home", HomeScene.Build);
		// Frames(1f) runs 50 frames of 0.02 s, which lets the fade-in finish before the test acts.
		Host.Frames (1f);
	}

	/// <summary>
	/// Goes straight to the manager, without the button's own OnClick that Host.Click sends first.
	/// </summary>
	static void M (string message) {
		GameObject.Find ("manager").SendMessage (message);
	}

	static string Text (string label) {
		return Host.Find<UILabel> (label).text;
	}

	/// <summary>
	/// GameObject.Find only returns objects that are active in the hierarchy, so this tells whether
	/// a page or prompt is showing.
	/// </summary>
	static bool On (string name) {
		return GameObject.Find (name) != null;
	}

	// The timer's labels, read while its page is open.
	static UILabel[] Clock () {
		return new[] { Host.Find<UILabel> ("mints"), Host.Find<UILabel> ("sec"), Host.Find<UILabel> ("miliSec") };
	}

	/// <summary>
	/// Joins the minute, second and millisecond texts with ':' so that two readings compare as one
	/// string.
	/// </summary>
	static string Read (UILabel[] clock) {
		return string.Join (":", clock.Select (l => l.text));
	}

	/// <summary>
	/// Picks the mode, checks the level button is open, picks the level and presses Next. The
	/// second of frames lets the fade-out and level load finish.
	/// </summary>
	static void Pick (int mode, int level) {
		Host.Click ("modes/" + mode, "home", "OnModeBtnClick");
		Assert.True (Open (GameObject.Find ("mode" + mode + "_levels/" + level)));
		Host.Click ("mode" + mode + "_levels/" + level, "manager", "OnMode" + mode + "_LevelBtnClick");
		M ("serviceNextBtn");
		Host.Frames (1f);
	}

	[Fact]
	public void HealthBarsTakeTheirColourFromSavedHealth () {
		// The cases pin the bands: 0.75 and up is green, 0.5 up to 0.75 is light green, 0.25 up to
		// 0.5 is yellow, and below 0.25 is the plain bar. The car sits on each lower edge; the
		// truck sits just under the edge above.
		string[] colours = { "health-bar-green", "health-bar-light-green", "health-bar-yellow", "health-bar" };
		float[] car = { 0.75f, 0.5f, 0.25f, 0.24f }, truck = { 1f, 0.74f, 0.49f, 0f };
		for (int i = 0; i < 4; i++) {
			Home (1000, car[i], truck[i], 10);
			Assert.Equal (colours[i], Host.Find<UISprite> ("progress_barCAr/Foreground").spriteName);
			Assert.Equal (colours[i], Host.Find<UISprite> ("progress_bartruck/Foreground").spriteName);
		}
	}

	[Fact]
	public void NextFadesAndLoadsThePickedLevelOrTheLevelLeft () {
		for (int mode = 1; mode <= 4; mode++) {
			// Unlocks the first mode + 2 saved entries, so that the picked level mode + 2 shows as
			// open and loads as mode{mode}_toy{mode + 2}.
			PlayerPrefsX.SetBoolArray ("isLevelUnockMode" + mode, Enumerable.Range (0, 10).Select (i => i < mode + 2).ToArray ());
			// Car 0.26 is just over the 0.25 that blocks in the next test. Truck health 0 still
			// passes in modes 1 and 2, so those modes do not check the truck.
			Home (1000, 0.26f, mode < 3 ? 0f : 0.26f, 10);
			// Alpha 0 means the fade-in is over. Alpha near 1 after the pick means Next faded the
			// screen out before loading.
			Assert.Equal (0f, GUI.color.a);
			Pick (mode, mode + 2);
			Assert.Equal ("mode" + mode + "_toy" + (mode + 2), Application.loadedLevelName);
			Assert.True (GUI.color.a > 0.99f);
		}
		// With no level picked on this home screen, Next loads the level named in
		// toy_gameController.name.
		toy_gameController.name = "mode3_toy7";
		Home (1000, 1f, 1f, 10);
		M ("serviceNextBtn");
		Host.Frames (1f);
		Assert.Equal ("mode3_toy7", Application.loadedLevelName);
	}

	[Fact]
	public void LowHealthForTheModesVehiclesBlocksWithItsPrompt () {
		// Each case is mode, car health, truck health and the vehicle named in the prompt. Modes 1
		// to 3 check the car and modes 3 and 4 check the truck. Mode 3 with both low names both.
		object[][] cases = {
			new object[] { 1, 0.25f, 1f, "Car" }, new object[] { 2, 0.1f, 1f, "Car" },
			new object[] { 3, 0.2f, 1f, "Car" }, new object[] { 4, 1f, 0.25f, "Truck" },
			new object[] { 3, 0.25f, 0f, "Truck and Car" } };
		foreach (object[] c in cases) {
			Home (1000, (float)c[1], (float)c[2], 10);
			Pick ((int)c[0], 1);
			Assert.Equal ("Please Upgrade Your " + c[3], Text ("nextLbl"));
			// A blocked Next loads nothing, so the level stays "home".
			Assert.Equal ("home", Application.loadedLevelName);
		}
	}

	// Runs the service timer's frames until its page closes; returns how many.
	static int Service (string open, string ok, string label, int cash) {
		M (open);
		// The car's service page uses servicePanelLbl and the truck's uses truck_serviceLbl.
		Assert.Equal (label, Text (open == "service_btn_fn" ? "servicePanelLbl" : "truck_serviceLbl"));
		M (ok);
		// The price comes off the cash when OK is pressed, before the countdown starts.
		Assert.Equal (cash.ToString (), Text ("TotalCash"));
		UILabel[] clock = Clock ();
		Engine.Frame (0.02f);
		Assert.Equal ("59", clock[2].text);
		int frames = 1;
		// The 20000-frame cap (400 s of game time) ends the loop if the page never closes, so the
		// success check fails instead of hanging.
		for (; On ("upgradation_pg") && frames < 20000; frames++)
			Engine.Frame (0.02f);
		Assert.True (On ("successFully_upgraded"));
		return frames;
	}

	[Fact]
	public void CarServiceFor200CountsDownThenRepairsTheCar () {
		Home (1000, 0.3f, 0.3f, 10);
		// Between 10000 and 11000 frames of 0.02 s is a countdown of 200 to 220 seconds.
		Assert.InRange (Service ("service_btn_fn", "serviceOkBtn_fn", "To Upgrade Your Car Spend 200", 800), 10000, 11000);
		Assert.Equal (800, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (1f, Host.Find<UISlider> ("progress_barCAr").value);
		Assert.Equal (0.3f, PlayerPrefs.GetFloat ("TruckHealth"));
	}

	[Fact]
	public void TruckServiceFor500CountsDownThenRepairsTheTruckAlsoAfterACarService () {
		Home (1000, 0.3f, 0.3f, 10);
		Service ("service_btn_fn", "serviceOkBtn_fn", "To Upgrade Your Car Spend 200", 800);
		// Closes the success prompt so that the truck service starts from the plain home screen.
		M ("successOkBtn");
		Assert.InRange (Service ("truck_ServiceBtn", "truckService_OkBtn", "To Upgrade Your Truck Spend 500", 300), 10000, 11000);
		Assert.Equal (1f, PlayerPrefs.GetFloat ("TruckHealth"));
		Assert.Equal (1f, Host.Find<UISlider> ("progress_bartruck").value);
	}

	[Fact]
	public void ServiceRefusesAFullVehicleOrShortCashAndCrossStopsTheTimer () {
		Home (1000, 1f, 1f, 10);
		foreach (string[] s in new string[][] { new[] { "service_btn_fn", "serviceOkBtn_fn", "servicePanelLbl" }, new[] { "truck_ServiceBtn", "truckService_OkBtn", "truck_serviceLbl" } }) {
			M (s[0]);
			Assert.Equal ("Already Fully Upgraded", Text (s[2]));
			M (s[1]);
			Assert.False (On ("upgradation_pg"));
		}
		// 499 is one short of the truck's 500; 199 below is one short of the car's 200.
		Home (499, 0.5f, 0.5f, 10);
		M ("truck_ServiceBtn");
		M ("truckService_OkBtn");
		Assert.True (On ("SorryPrompt"));
		Home (199, 0.5f, 0.5f, 10);
		M ("service_btn_fn");
		M ("serviceOkBtn_fn");
		Assert.True (On ("SorryPrompt"));
		Assert.False (On ("upgradation_pg"));
		Assert.Equal (199, PlayerPrefs.GetInt ("total_money"));

		Home (1000, 0.5f, 1f, 10);
		M ("service_btn_fn");
		M ("serviceOkBtn_fn");
		Host.Frames (1f);
		UILabel[] clock = Clock ();
		// Crossing out mid-countdown freezes the clock and leaves the car's health at 0.5.
		M ("UpGradeCrossBtn");
		string stopped = Read (clock);
		Host.Frames (1f);
		Assert.Equal (stopped, Read (clock));
		Assert.False (On ("upgradation_pg"));
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("CarHealth"));
	}

	[Fact]
	public void TwoStarsFinishTheServiceAtOnceAndGetStarsComesBack () {
		// With one star, the two-star button gives SorryPrompt2. Get stars swaps the timer page
		// for the store, and the cross brings the timer back.
		Home (5200, 0.5f, 1f, 1);
		M ("service_btn_fn");
		M ("serviceOkBtn_fn");
		M ("use2StarBtn_");
		Assert.True (On ("SorryPrompt2"));
		M ("getStarBtn");
		Assert.True (On ("buyStar_prompt"));
		Assert.False (On ("upgradation_pg"));
		M ("star_CrossBtn");
		Assert.True (On ("upgradation_pg"));
		M ("getStarBtn");
		M ("buyS1");
		Assert.True (On ("upgradation_pg"));
		Host.Frames (1f);
		UILabel[] clock = Clock ();
		M ("use2StarBtn_");
		// After OK the cash is 5000, and buying pack 1 works here. The next test fails to buy it
		// with 4999, so it costs 5000. 1 + 10 - 2 = 9 shows that pack 1 gives 10 stars.
		Assert.Equal ("9", Text ("TotalStars"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("CarHealth"));
		Assert.True (On ("successFully_upgraded"));
		Assert.False (On ("upgradation_pg"));
		string stopped = Read (clock);
		Host.Frames (1f);
		Assert.Equal (stopped, Read (clock));

		Home (1000, 1f, 0.5f, 2);
		M ("truck_ServiceBtn");
		M ("truckService_OkBtn");
		M ("use2StarBtn_");
		Assert.Equal (1f, PlayerPrefs.GetFloat ("TruckHealth"));
		// Two stars finish the truck service too, leaving 2 - 2 = 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
	}

	[Fact]
	public void StarsBoughtWithCashOrSorryWhenShort () {
		// Packs 5 to 2 cost 182000 in all, which leaves 4999, one short of pack 1. The stars grow
		// from 10 to 380.
		Home (186999, 1f, 1f, 10);
		int cash = 186999, stars = 10;
		int[][] packs = { new[] { 5, 100000, 200 }, new[] { 4, 50000, 100 }, new[] { 3, 22000, 50 }, new[] { 2, 10000, 20 } };
		foreach (int[] p in packs) {
			M ("StarBuy_btn");
			M ("buyS" + p[0]);
			cash -= p[1];
			stars += p[2];
			Assert.Equal (cash.ToString (), Text ("TotalCash"));
			Assert.Equal (stars.ToString (), Text ("TotalStars"));
			Assert.Equal (stars, PlayerPrefs.GetInt ("total_stars"));
			Assert.False (On ("buyStar_prompt"));
		}
		M ("StarBuy_btn");
		M ("buyS1");
		Assert.True (On ("SorryPrompt"));
		Assert.Equal (4999, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (stars, PlayerPrefs.GetInt ("total_stars"));
	}

	// The product id that pack i's button asks the store for.
	static string Product (int i) {
		M ("buyCash" + i);
		// The last request is "purchase <id>", so the id follows that prefix.
		return Prime31.GoogleIAB.requests.Last ().Substring ("purchase ".Length);
	}

	[Fact]
	public void PurchaseAsksForThePackAndCreditsNothingUnpaid () {
		Home (1000, 1f, 1f, 10);
		M ("buyCashBtn_fn");
		for (int i = 1; i <= 6; i++) {
			Prime31.GoogleIAB.requests.Clear ();
			M ("buyCash" + i);
			// Each pack first sends one "consume" request with all six ids, then "purchase" with
			// the id at position i.
			string[] owned = Prime31.GoogleIAB.requests[0].Substring ("consume ".Length).Split (',');
			Assert.Equal (6, owned.Length);
			Assert.Equal (new[] { Prime31.GoogleIAB.requests[0], "purchase " + owned[i - 1] }, Prime31.GoogleIAB.requests);
		}
		// The transaction is marked done while no ProductID was saved, so the game shows
		// SorryPrompt3 and credits nothing.
		Prime31.GoogleIABEventListener.isTransactionAlreadyDone = true;
		Host.Frames (1f);
		Assert.True (On ("SorryPrompt3"));
		Assert.False (On ("buyCash_prompt"));
		Assert.Equal ("1000", Text ("TotalCash"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("total_money"));
		Assert.Empty (AndroidJavaObject.calls);
	}

	[Fact]
	public void PaidPackIsCreditedOnceAndAdRemovalHidesAds () {
		Home (1000, 1f, 1f, 10);
		// These are the cash amounts credited for packs 1 to 6. Only pack 6 also asks Android to
		// hide ads.
		int[] prices = { 100000, 200000, 400000, 600000, 900000, 100000 };
		int cash = 1000;
		for (int i = 1; i <= 6; i++) {
			// Saving the pack's id as ProductID stands for a paid purchase. The 0.1 s of frames (5
			// frames) lets the game credit it.
			PlayerPrefs.SetString ("ProductID", Product (i));
			Host.Frames (0.1f);
			cash += prices[i - 1];
			Assert.Equal (cash, PlayerPrefs.GetInt ("total_money"));
			Assert.Equal (cash.ToString (), Text ("TotalCash"));
			Assert.Equal (i == 6, AndroidJavaObject.calls.Contains ("hideAds(True)"));
		}
	}

	/// <summary>
	/// Points the prompt at a local SMTP port and types the text into its mail box label.
	/// </summary>
	static rateUs_feedBack Feedback (int port, string text) {
		rateUs_feedBack feedback = Host.Find<rateUs_feedBack> ("feedBack_prompt");
		feedback.smtpHost = "127.0.0.1";
		feedback.smtpPort = port;
		Host.Find<UILabel> ("feedBack_prompt/Panel/mail_box/Label").text = text;
		return feedback;
	}

	[Fact]
	public void TypedFeedbackIsMailedOverTlsWithoutHoldingTheGame () {
		Host.Load ("home", HomeScene.Build);
		using (MailServer server = new MailServer ()) {
			rateUs_feedBack feedback = Feedback (server.port, "The truck ramp is too steep");
			feedback.SendMessage ("SendEmail", GameObject.Find ("sendBtn"));
			Assert.False (feedback.gameObject.activeSelf);
			Assert.False (On ("rate_us_prompt_new"));
			Assert.True (server.Received ());
			Assert.Contains ("The truck ramp is too steep", server.mails[0]);
			Assert.True (server.overTls[0]);
		}

		// A server that takes the connection and never answers.
		Host.Load ("home", HomeScene.Build);
		// Port 0 lets the system pick a free port.
		TcpListener silent = new TcpListener (IPAddress.Loopback, 0);
		silent.Start ();
		try {
			rateUs_feedBack feedback = Feedback (((IPEndPoint)silent.LocalEndpoint).Port, "Slow network");
			// The send has to return within 5 seconds even though the server never replies, and
			// the prompt still closes.
			Assert.True (Task.Run (() => feedback.SendMessage ("SendEmail", GameObject.Find ("sendBtn"))).Wait (5000));
			Assert.False (feedback.gameObject.activeSelf);
		} finally {
			silent.Stop ();
		}
	}

	[Fact]
	public void EmptyOrPlaceholderFeedbackSendsNothingAndShowsTheHint () {
		Host.Load ("home", HomeScene.Build);
		using (MailServer server = new MailServer ()) {
			// Empty text and the placeholder text both count as nothing typed. The hint comes
			// back, the prompt stays open and no mail is sent.
			foreach (string text in new[] { "", "Press here to Write" }) {
				GameObject hint = GameObject.Find ("sendBtn/feedBackText");
				hint.SetActive (false);
				Feedback (server.port, text).SendMessage ("SendEmail", GameObject.Find ("sendBtn"));
				Assert.True (hint.activeSelf);
				Assert.True (On ("feedBack_prompt"));
			}
			Assert.Empty (server.mails);
		}
	}
}
