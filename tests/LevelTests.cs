// Jobs 6, 7, 9, 10 and 12 of ../shared/JOBS.md: playing, shooting, clearing and failing a level.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests share static game state (PlayerPrefs, Host.log and static flags such as
/// Gun.allowShoot), and the assembly turns off parallel test runs. Each test therefore starts with
/// a fresh launch through Level or Play.Launch.
/// </summary>
public class LevelTests
{
	// starts level n from the menu with an owned gun, the way a player gets there
	static string[] Level(int n, int gun = 0)
	{
		// Both the level and the gun are saved as unlocked, because only unlocked levels open and
		// a gun must be owned before it can be selected.
		Play.Launch("UnlockedLevel" + n, "TRUE", "UnlockedGun" + gun, "TRUE");
		Play.Type("key Space", "click play", "click level" + n);
		// Gun selection shows gun 0 first, and left steps back with wrap-around (0, 2, 1), so (3 -
		// gun) % 3 clicks reach the gun: gun 0 takes 0 clicks, gun 1 takes 2 and gun 2 takes 1.
		for (int i = 0; i < (3 - gun) % 3; i++) Play.Type("click left");
		Play.Type("click select", "click CONTINUE WITH CURRENT GUN");
		// 200 frames get past the loading screen, which MenuTests shows still running after 170
		// frames, so the returned lines come from the level itself.
		return Play.Type("frames 200");
	}

	// a tap on the screen point listed for a part of a zombie
	static string Aim(string[] shown, string zombie, string part)
	{
		// Such a line reads "FPSCamera sees <zombie> <part> <x> <y>", so words 4 and 5 are the
		// screen coordinates; First throws if the part is not listed, which fails the test.
		string[] words = shown.First(l => l.StartsWith("FPSCamera sees " + zombie + " " + part + " ")).Split(' ');
		return "tap " + words[4] + " " + words[5];
	}

	/// <summary>
	/// Find matches the exact name, so this returns the zombie placed in the scene and not copies
	/// made by Instantiate, which the stub names "Zombie(Clone)".
	/// </summary>
	static AnimalBehavior Placed() { return GameObject.Find("Zombie").GetComponent<AnimalBehavior>(); }

	[Fact]
	public void HeadShotKillsClearsTheLevelOnceAndNextLoadsLevel2()
	{
		string[] shown = Level(1);
		Assert.Contains("label timer \"119\"", shown);
		Assert.Contains("label coins \"Coins 0\"", shown);
		AnimalBehavior zombie = Placed();
		Play.Type(Aim(shown, "Zombie", "Head"));
		// The hit takes effect right after the tap: zombie logic stops and shooting is blocked.
		Assert.True(AnimalBehavior.stop && !Gun.allowShoot);
		Assert.True(Play.Until(s => s.Contains("text \"Head Shot\"")));
		Assert.True(!zombie.myHead.enabled && !zombie.myBody.enabled && zombie.zombieDead.activeSelf && !zombie.Zombie.activeSelf);
		Assert.True(Play.Until(s => s.Contains("label text \"MISSION SUCCESSFUL\"")));
		Play.Type("frames 30");
		Assert.Contains("sound LevelClear at volume 1", Host.log);
		// Clearing level 1 from zero coins pays 50 coins, unlocks level 2 and counts one head
		// shot.
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel2"));
		Assert.Equal(1, PlayerPrefs.GetInt("HeadShots"));
		Assert.Contains("label objective \"Shoot The Left Zombie With A Head Shot\"", Play.Type("click next"));
		// Next goes to scene 4, the loading screen of level 2, as the restart in the next test
		// shows by name.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void BodyShotDamageComesFromTheChosenGunAndHeadOnlyLevelsFailIt()
	{
		string[] shown = Level(2);
		AnimalBehavior zombie = Placed();
		Play.Type(Aim(shown, "Zombie", "Body"));
		Assert.True(Play.Until(s => zombie.state == 4));
		Assert.Contains("text \"Body Shot\"", Play.Type("frames 1"));
		// With gun 0, one body shot leaves this zombie at 50 health and level 2 still fails, while
		// below the same shot with gun 2 kills on level 1.
		Assert.Equal(50, zombie.health);
		Assert.True(Play.Until(s => s.Contains("label text \"FAILED\"")));
		Assert.Equal(3, zombie.state);
		Assert.Contains("sound Failed at volume 1", Host.log);
		Assert.Equal("scene 4 Loading_2", Play.Type("click restart")[0]);

		// Level relaunches with fresh prefs, so nothing from the failed run carries over.
		shown = Level(1, 2);
		zombie = Placed();
		Play.Type(Aim(shown, "Zombie", "Body"));
		Assert.True(Play.Until(s => s.Contains("label text \"MISSION SUCCESSFUL\"")));
		Assert.True(zombie.zombieDead.activeSelf && zombie.health <= 0);
	}

	[Fact]
	public void MissAlertsThePlacedZombieWhichLooksAroundThenRuns()
	{
		Level(1);
		AnimalBehavior zombie = Placed();
		Play.Type("tap 640 100");
		// The miss changes the zombie's state within the tap command itself, before any further
		// frames run.
		Assert.Equal(2, zombie.state);
		Assert.True(Play.Until(s => zombie.state == 3));
		Assert.Contains("sound Tense at volume 1", Host.log);
		Assert.True(Gun.allowShoot && !GamePlayScript.gameOver);
	}

	[Fact]
	public void PlacedZombieWalksTurnsAndSpawnedOnesRunUntilOneEscapes()
	{
		// A fixed seed makes the random choices repeat from run to run.
		Random.seed = 3;
		Level(1);
		AnimalBehavior zombie = Placed();
		Assert.True(Play.Until(s => zombie.state == 6));
		Assert.True(Play.Until(s => zombie.state == 1));
		Assert.True(UnityEngine.Object.FindObjectsOfType<AnimalBehavior>().Length > 2);
		// This wait allows up to 1500 frames, more than Until's default of 1200.
		Assert.True(Play.Until(s => s.Contains("label text \"FAILED\""), 1500));
		Assert.True(GameObject.Find("Ground").GetComponent<Renderer>().material.color.Equals(new Color(1f, 1f, 1f, 0.3f)));
	}

	[Fact]
	public void TimerAtZeroFailsTheLevel()
	{
		Level(1);
		// Cutting the remaining time to one second makes the timer run out within the 80 frames
		// allowed.
		GameObject.Find("LevelControl").GetComponent<LevelControlScript>().levelTime = 1f;
		Assert.True(Play.Until(s => s.Contains("label text \"FAILED\""), 80));
		Assert.Equal("scene 1 MainMenu", Play.Type("click menu")[0]);
	}

	[Fact]
	public void ClearingLevel10CompletesTheGameWithNoNext()
	{
		string[] shown = Level(10);
		Play.Type(Aim(shown, "Zombie", "Head"));
		Assert.True(Play.Until(s => s.Contains("label text \"MISSION SUCCESSFUL\"") && !s.Contains("button next")));
		Assert.Equal("TRUE", PlayerPrefs.GetString("GameCompleted"));
	}

	[Fact]
	public void PauseStopsTimeAndMutesAndResumeKeepsAMutedGameMuted()
	{
		Level(1);
		Assert.Contains("label text \"GAME PAUSED\"", Play.Type("key P"));
		Assert.True(Time.timeScale == 0f && AudioListener.volume == 0f);
		Play.Type("click resume");
		Assert.True(Time.timeScale == 1f && AudioListener.volume == 1f && !GamePlayScript.pause);
		PlayerPrefs.SetString("Sound", "FALSE");
		// With Sound off, the pause keeps volume at 0. This tap point opens the pause screen, and
		// the next assert checks that it was not also taken as a shot.
		Assert.Contains("label text \"GAME PAUSED\"", Play.Type("tap 1220 660"));
		Assert.True(Gun.allowShoot && !AnimalBehavior.gunFire);
		Play.Type("click resume");
		// Resume restores the saved Sound choice instead of forcing volume 1.
		Assert.True(Time.timeScale == 1f && AudioListener.volume == 0f);
		Assert.Equal("scene 1 MainMenu", Play.Type("key P", "click menu")[0]);
	}
}
