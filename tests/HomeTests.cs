using UnityEngine;
using Xunit;

public class HomeTests {

	public HomeTests () {
		Host.FreshStart ();
	}

	static bool Shines (GameObject button, int n) {
		return button.transform.Find ("stars/s" + n + "_shine").gameObject.activeSelf;
	}

	static bool Open (GameObject button) {
		return button.GetComponent<BoxCollider> ().enabled && !button.transform.Find ("lock").gameObject.activeSelf;
	}

	[Fact]
	public void H1_FirstStartSavesDefaultsAndSecondStartReadsThemBack () {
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
}
