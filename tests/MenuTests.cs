// Jobs 1 to 5 of ../shared/JOBS.md: the tap screen, the main menu, the level grid, gun selection
// and the loading screen.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The label's last word is its alpha, parsed with the invariant culture so a locale that uses
	/// a decimal comma cannot misread it.
	/// </summary>
	static float Alpha(string[] shown)
	{
		string label = shown.First(l => l.StartsWith("label tap \"TAP TO CONTINUE\""));
		return float.Parse(label.Split(' ').Last(), CultureInfo.InvariantCulture);
	}

	[Fact]
	public void TapScreenBlinksAndAnyKeyOrTapOpensTheMenuMuted()
	{
		// Sound is saved as off, so the menu should open with AudioListener.volume at 0.
		string[] shown = Play.Launch("Sound", "FALSE");
		Assert.Contains("texture TapBackground", shown);
		// One blink cycle: the alpha starts above 0.9, falls below 0.05 within 88 frames, and is
		// back above 0.5 after 60 more.
		float start = Alpha(shown), faded = Alpha(Play.Type("frames 88")), back = Alpha(Play.Type("frames 60"));
		Assert.True(faded < 0.05f && start > 0.9f && back > 0.5f);
		// After a scene change, the first printed line names the new scene as "scene <index>
		// <name>".
		Assert.Equal("scene 1 MainMenu", Play.Type("key Space")[0]);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("sound Click at volume 0", Host.log);
		Assert.Contains("GoogleAnalyticsV3.LogScreen TapScreen", Host.log);
		Assert.Contains("GoogleAnalyticsV3.StartSession", Host.log);
		// A launch with no prefs leaves sound on, so a tap opens the menu at volume 1.
		Play.Launch();
		Assert.Equal("scene 1 MainMenu", Play.Type("tap 100 100")[0]);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void MainMenuShowsCoinsOpensStoresSavesSoundAndQuits()
	{
		Play.Launch("Coins", "120");
		Assert.Contains("text \"Your Coins 120\"", Play.Type("key Space"));
		Assert.Contains("GoogleAnalyticsV3.LogScreen MainMenu", Host.log);
		Play.Type("click moregames", "click rate");
		// The More Games and Rate buttons each open one https link.
		Assert.Equal(2, Host.log.Count(l => l.StartsWith("Application.OpenURL https://")));
		// The sound button toggles the saved Sound pref and the listener volume together, and its
		// label changes from "2" to "0" and back.
		Assert.Contains("button sound \"0\"", Play.Type("click sound"));
		Assert.Equal("FALSE", PlayerPrefs.GetString("Sound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("button sound \"2\"", Play.Type("click 0"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("Sound"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("button level1", Play.Type("click play"));
		Assert.Contains("button play", Play.Type("click back"));
		Play.Type("click exit");
		Assert.True(Host.quit);
		Play.Launch();
		// Escape on the main menu quits, just as the exit button does.
		Play.Type("key Space", "key Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void LevelGridOpensOnlyUnlockedLevelsAndStoresTheObjective()
	{
		// Only the exact string "TRUE" unlocks a level: level 5 opens, level 2 saved as "true"
		// stays locked, and level 1 opens with no pref at all.
		Play.Launch("UnlockedLevel5", "TRUE", "UnlockedLevel2", "true");
		string[] grid = Play.Type("key Space", "click play");
		Assert.Contains("button level1", grid);
		Assert.Contains("button level5", grid);
		Assert.DoesNotContain("button level2", grid);
		// With the ten levels of the grid, two open ones leave 8 lock labels.
		Assert.Equal(8, Play.Count(grid, "label lock"));
		Assert.Contains("button select", Play.Type("click level5"));
		Assert.Equal("Shoot Down 8 Zombies In 90 Seconds", PlayerPrefs.GetString("MissionObjective"));
		// Gun selection starts on gun 0, with only its model shown.
		Assert.True(Play.Active("GunModel0") && !Play.Active("GunModel1") && !Play.Active("GunModel2"));
		Assert.Contains("button level5", Play.Type("click back"));
	}

	[Fact]
	public void GunSelectionWrapsBuysOnlyWithEnoughCoinsAndSelects()
	{
		Play.Launch("Coins", "499");
		// Left from gun 0 wraps round to gun 2.
		Play.Type("key Space", "click play", "click level1", "click left");
		Assert.True(Play.Active("GunModel2") && !Play.Active("GunModel0"));
		// 499 coins cannot buy gun 2, so the pref stays empty. Two steps right then reach gun 1,
		// whose price of 300 leaves 499 - 300 = 199.
		Play.Type("click buy", "click right");
		Assert.True(Play.Active("GunModel0") && !Play.Active("GunModel2"));
		Assert.Equal("", PlayerPrefs.GetString("UnlockedGun2"));
		Play.Type("click right", "click buy");
		Assert.Equal(199, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedGun1"));
		Transform model = GameObject.Find("GunModel1").transform;
		Quaternion turned = model.rotation;
		Play.Type("frames 10");
		// The shown model keeps turning, so its rotation changes within 10 frames.
		Assert.NotEqual(turned.y, model.rotation.y);
		Play.Type("click select");
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.Contains("AdCallerScript.destroyBanner", Host.log);
		// Selecting removes the ad banner and loads scene 2, the loading screen.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LoadingScreenShowsTheObjectiveThenLoadsTheLevel()
	{
		Play.Launch();
		string[] shown = Play.Type("key Space", "click play", "click level1", "click select");
		Assert.Contains("label objective \"Shoot Down the Zombie\"", shown);
		Assert.Contains("text \"LOADING...\"", shown);
		// The loading screen is still up after 170 frames, and the level scene is loaded within 20
		// more.
		Assert.Equal("scene 2 Loading_1", Play.Type("frames 170")[0]);
		Assert.Equal("scene 3 Level_1", Play.Type("frames 20")[0]);
	}

	[Fact]
	public void LoadingScreenOffersTheRecommendedGunForItsPrice()
	{
		// Level 4 recommends gun 1 at 300 coins; 299 is one short, so the not-enough label is
		// shown instead of a buy.
		Play.Launch("UnlockedLevel4", "TRUE", "Coins", "299");
		string[] shown = Play.Type("key Space", "click play", "click level4", "click select");
		Assert.Contains("label button \"Not Enough Coins To Buy\"", shown);
		Assert.True(Play.Active("GunModel1"));
		// Continuing keeps gun 0 and loads Level_4, which is scene 9.
		Assert.Equal("scene 9 Level_4", Play.Type("click CONTINUE WITH CURRENT GUN", "frames 190")[0]);
		Assert.Equal(0, PlayerPrefs.GetInt("Gun"));
		Play.Launch("UnlockedLevel4", "TRUE", "Coins", "300");
		Play.Type("key Space", "click play", "click level4", "click select", "click Buy");
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		// With exactly 300 coins, Buy spends them all and selects gun 1 for the level.
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("scene 9 Level_4", Play.Type("frames 190")[0]);
	}

	[Fact]
	public void AchievementsAreReportedOnceAndTheButtonsSignInFirst()
	{
		// These saved prefs cover an unlocked level 2, a completed game and 4 head shots, all
		// reported during the menu's first 30 frames.
		Play.Launch("UnlockedLevel2", "TRUE", "GameCompleted", "TRUE", "HeadShots", "4");
		Play.Type("key Space", "frames 30");
		// Each report appears exactly once, and with only UnlockedLevel2 saved, the level 2
		// achievement is not reported.
		Assert.Equal(1, Host.log.Count(l => l == "Social.ReportProgress achievement_level_1 100"));
		Assert.Equal(1, Host.log.Count(l => l == "Social.ReportProgress achievement_level_10 100"));
		Assert.DoesNotContain("Social.ReportProgress achievement_level_2 100", Host.log);
		Assert.Equal(1, Host.log.Count(l => l == "Social.ReportScore 4 leaderboard_head_shots"));
		Play.Launch("OnceOnly", "1");
		Play.Type("key Space", "click achievements", "click leaderboard");
		string[] social = Host.log.Where(l => l.StartsWith("Social.")).ToArray();
		// The two buttons make exactly these Social calls, in this order: one sign-in before the
		// first UI, then the achievements UI, then a score of 0 (no HeadShots saved) sent just
		// before the leaderboard UI.
		Assert.Equal(new[] { "Social.localUser.Authenticate", "Social.ShowAchievementsUI", "Social.ReportScore 0 leaderboard_head_shots", "Social.ShowLeaderboardUI" }, social);
	}
}
