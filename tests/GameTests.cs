/*
 * Plays the game through Program's scenes and typed commands, checking the text each command
 * reports and the game's static state afterwards. Every test starts with Program.Boot, which
 * clears objects, waits, logs and PlayerPrefs. Static fields outside the engine, such as
 * HZVideoAd.available, are not cleared by Boot, so a test that changes one must put it back. The
 * helpers build on one another: ToStage reaches a stage's brief, Playing presses its start button,
 * and AimAt and KillAll turn the view and fire with drags and holds.
 */
using System;
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, played from the start's own scenes with its commands as a player would, then
/// the rules that it rests on.
/// </summary>
public class GameTests {
	/// <summary>
	/// Points are in the 1024x768 layout. Play falls inside the main menu's playStyle button at
	/// (20, 660, 230, 80). Fire holds inside the fire button, whose screen rect starts at x 862, y
	/// 23; the touch at y 661 becomes 768 - 661 = 107 on screen, which is inside it. Its 0.1
	/// seconds is 6 frames at 60 a second.
	/// </summary>
	const string Play = "tap 135 700", StartButton = "tap 770 530", Fire = "hold 936 661 0.1", Pause = "tap 974 200";

	/// <summary>
	/// A failing command comes back as an "error:" line rather than an exception, so a mistyped
	/// command only shows up if an assertion reads the output.
	/// </summary>
	static string Run(params string[] commands) {
		return string.Concat(commands.Select(Program.Run));
	}

	/// <summary>From a new start to the brief of a stage, through the nine-mission level select.</summary>
	static string ToStage(int stage) {
		Program.Boot(false);
		// SetPreferences 1 opens Level_2 through Level_8, as
		// MainMenuSlidesInAndPlayLoadsTheLevelSelect checks, so that stages past the first can be
		// chosen.
		if (stage > 1) Run("send Main_Menu SetPreferences 1");
		// The wait lets the menu slide in, since the play button is checked as drawn only after
		// 0.6 seconds.
		Run("wait 1", Play);
		for (int n = 1; n < stage; n++) {
			// Each tap on the next button loads the following LevelN scene.
			Run("tap 916 422");
		}
		// Report runs one more frame after a load, so the returned text already holds the Game
		// scene's brief.
		return Run("tap 345 732");
	}

	/// <summary>From a new start to the stage in play.</summary>
	static void Playing(int stage) {
		ToStage(stage);
		Run(StartButton);
	}

	static Enemy[] Enemies() {
		// FindObjectsOfType skips inactive objects, so this returns only the enemies of the one
		// stage left active.
		return Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().ToArray();
	}

	/// <summary>Drags on the left half until the view faces the enemy, give or take offset degrees.</summary>
	static string AimAt(Enemy enemy, float offset = 0) {
		Transform view = ((FPSController)Object.FindObjectOfType(typeof(FPSController))).transform;
		Vector3 to = enemy.transform.position - view.position;
		// Atan2(x, z) gives the bearing in the same convention as Transform.forward, where yaw 0
		// faces +z.
		float turn = MathF.Atan2(to.x, to.z) * 180 / MathF.PI + offset - view.eulerAngles.y;
		// Dividing by 0.25 turns degrees into pixels at FPSController's default sensitivity. For
		// example, a 20 degree turn drags from 256 to 336, which stays within the left half.
		return Run(FormattableString.Invariant($"drag 256 300 {256 + turn / 0.25f} 300"));
	}

	static string KillAll() {
		// The half-second wait after each shot covers GunHanddle's 0.5 second fire rate, so the
		// next shot is not refused.
		return string.Concat(Enemies().Select(enemy => AimAt(enemy) + Run(Fire, "wait 0.5")));
	}

	static int Count(string text, string part) {
		// Split gives one more piece than there are matches. With no match it gives one piece, and
		// the count is 0.
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void OneSoundPlaysTheMusicAcrossLoads() {
		Program.Boot(false);
		string menu = Run("wait 1");
		Sound sound = Sound.GetInstance();
		string back = Run(Play, "tap 90 732");
		// Leaving for Level1 and coming back must not start the music a second time.
		Assert.Equal(1, Count(menu + back, "AudioSource.Play backGround_Music (loop)"));
		Assert.Equal("mainmenu", Engine.scene);
		Assert.Same(sound, Assert.Single(Object.FindObjectsOfType(typeof(Sound))));
		Assert.Contains("AudioSource.Stop backGround_Music", Run("send Sound Stop_Background"));
		Assert.Contains("AudioSource.Play backGround_Music", Run("send Sound Play_BackGround"));
	}

	[Theory]
	[InlineData("Music", false, 1)]
	[InlineData("BackSound", false, 1)]
	[InlineData("FX", true, 0)]
	public void SoundKeysGateTheMusicAndTheButtonClip(string key, bool musicPlays, int buttonClips) {
		Program.Boot(false);
		// Set after Boot, which clears PlayerPrefs, and before any frame has run.
		PlayerPrefs.SetInt(key, 1);
		string output = Run("wait 1", Play);
		Assert.Equal(musicPlays, output.Contains("AudioSource.Play backGround_Music"));
		Assert.Equal(buttonClips, Count(output, "AudioSource.Play button_Sound"));
	}

	[Fact]
	public void MainMenuSlidesInAndPlayLoadsTheLevelSelect() {
		Program.Boot(false);
		string start = Run("wait 0.6");
		Assert.Contains("AdMob.RequestInterstitial", start);
		Assert.Equal(1, Main_Menu.missionNumber);
		Assert.Contains("Button (20, 660, 230, 80) playStyle", start);
		Assert.DoesNotContain("(30, 550, 185, 41)", start);
		Assert.Contains("Button (30, 550, 185, 41) moreStyle", Run("wait 0.5"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", Run("tap 122 570"));
		Run("send Main_Menu SetPreferences 1");
		// Level_1 stays 0, and Level_2 through Level_8 are set to 1.
		Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1, 1 }, Enumerable.Range(1, 8).Select(n => PlayerPrefs.GetInt("Level_" + n)));
		string play = Run(Play);
		foreach (string line in new[] { "AudioSource.Play button_Sound", "Handheld.StartActivityIndicator", "LoadLevel Level1", "AdMob.ShowInterstitial" }) {
			Assert.Contains(line, play);
		}
		Assert.Equal("Level1", Engine.scene);
	}

	[Fact]
	public void TwoMissionLevelSelectShowsItsStagesAndLoadsTheGame() {
		Program.Boot(true);
		PlayerPrefs.SetInt("SelectLevel", 4);
		string mission1 = Run("wait 1", Play);
		Assert.Equal(0, PlayerPrefs.GetInt("SelectLevel"));
		Assert.Contains(" unlockLevel1", mission1);
		Assert.Contains(" lockLevel4", mission1);
		// The first tap on next reaches the mission holding Level8, and the second reaches the
		// Coming Soon screen in Level3.
		Assert.Contains(" lockLevel8", Run("tap 916 362"));
		Assert.Contains("Coming Soon!", Run("tap 916 362"));
		Assert.Equal("Level3", Engine.scene);
		Assert.Contains("LoadLevel Level2", Run("tap 92 362"));
		Run("tap 92 362", "tap 88 728");
		Assert.Equal("mainmenu", Engine.scene);
		Run("wait 1", Play);
		string stage = Run("tap 512 204");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectLevel"));
		Assert.Contains("AudioSource.PlayOneShot buttonSound", stage);
		Assert.Contains("Handheld.StartActivityIndicator", stage);
		Assert.Equal("Game", Engine.scene);
	}

	[Theory]
	[InlineData(1, " unlockLevel2", "Game")]
	[InlineData(0, " lockLevel2", "Level1")]
	[InlineData(2, "neither", "Level1")]
	public void TwoMissionStageOpensOnlyAtOneAndLocksOnlyAtZero(int value, string style, string scene) {
		Program.Boot(true);
		PlayerPrefs.SetInt("Level_2", value);
		string mission1 = Run("wait 1", Play);
		// Only the values 1 and 0 give a style. A 2 gives neither style, and the tap leaves the
		// scene unchanged.
		Assert.Equal(style, new[] { " unlockLevel2", " lockLevel2" }.FirstOrDefault(mission1.Contains) ?? "neither");
		Run("tap 512 324");
		Assert.Equal(scene, Engine.scene);
	}

	[Fact]
	public void NineMissionLevelSelectStoresTheStageShowsAnAdAndLoadsTheGame() {
		Program.Boot(false);
		Run("wait 1", Play);
		string locked = Run("tap 916 422");
		Assert.Contains("Button (270, 685, 60, 75) lockLevel", locked);
		// (300, 722) lies inside the locked button at (270, 685, 60, 75). The tap must not load
		// anything.
		Run("tap 300 722");
		Assert.Equal("Level2", Engine.scene);
		Assert.DoesNotContain("ShowInterstitial", Run("tap 92 422", "tap 90 732"));
		Assert.Equal("mainmenu", Engine.scene);
		Run("wait 1", Play);
		string stage = Run("tap 345 732");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectLevel"));
		foreach (string line in new[] { "AudioSource.Play button_Sound", "AdMob.ShowInterstitial", "AdMob.RequestInterstitial", "Handheld.StartActivityIndicator", "LoadLevel Game" }) {
			Assert.Contains(line, stage);
		}
	}

	[Theory]
	[InlineData(8)]
	[InlineData(9)]
	public void NineMissionLevelSelectKeepsMissionNineLocked(int mission) {
		Program.Boot(false);
		Run("send Main_Menu SetPreferences 1");
		PlayerPrefs.SetInt("Level_9", 1);
		Run("wait 1", Play);
		// Reaching mission 9 takes eight taps on next. Even with Level_9 set, the mission stays
		// locked and has no next button.
		for (int n = 1; n < mission; n++) {
			Run("tap 916 422");
		}
		string screen = Run("wait 0.1");
		Assert.Equal(mission < 9, screen.Contains(" unlockLevel"));
		Assert.Equal(mission == 9, screen.Contains(") lockLevel\n"));
		Assert.Equal(mission < 9, screen.Contains(" next\n"));
	}

	[Fact]
	public void StageLoaderDestroysTheSoundAndKeepsOnlyTheSelectedStage() {
		ToStage(3);
		Assert.Null(GameObject.FindGameObjectWithTag("Sound"));
		Assert.Equal(new[] { 3 }, Enumerable.Range(1, 8).Where(n => GameObject.Find("Stage" + n) != null));
		// Pause, then the menu button. A new Sound object starts the music again.
		string menu = Run(StartButton, Pause, "tap 782 434", "wait 0.1");
		Assert.Contains("AudioSource.Play backGround_Music (loop)", menu);
		Assert.True(Sound.GetInstance() != null);
	}

	[Fact]
	public void StageLoaderHidesEveryStageForSelectLevelZero() {
		ToStage(1);
		PlayerPrefs.SetInt("SelectLevel", 0);
		Assert.Contains("LoadLevel Game", Run(StartButton, Pause, "tap 512 434"));
		Assert.DoesNotContain(Enumerable.Range(1, 8), n => GameObject.Find("Stage" + n) != null);
	}

	[Fact]
	public void LoaderBoxAndMultiTouch() {
		ToStage(1);
		Assert.True(Input.multiTouchEnabled);
		Assert.Contains("gui: Box (10, 10, 100, 90) Loader Menu", Run("send mobilebuttons Main"));
	}

	/// <summary>
	/// Character slots open with the stage. At stage 2, slot 2 is open and slot 3 is locked, so the
	/// second tap leaves Character2 as the only one found.
	/// </summary>
	[Fact]
	public void CharacterBarActivatesAnOpenCharacterOnly() {
		Assert.DoesNotContain("bgBottomBar", ToStage(2));
		Run(StartButton, "tap 437 717");
		Assert.Equal(2, ChangingPlayers.ActivePlayer);
		Run("tap 577 717");
		Assert.Equal(new[] { 2 }, Enumerable.Range(1, 4).Where(n => GameObject.Find("Character" + n) != null));
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(2, 2)]
	[InlineData(3, 1)]
	[InlineData(4, 0)]
	public void CharacterSlotsOpenWithTheStage(int stage, int locked) {
		Playing(stage);
		// The count of locked slots is 4 - stage.
		Assert.Equal(locked, Count(Run("wait 0.1"), "playerLockStyle"));
	}

	[Fact]
	public void AdsOnEnteringAStage() {
		string enter = ToStage(1);
		Assert.Contains("Chartboost.cacheInterstitial Default", enter);
		Assert.Contains("AdMob.RequestNativeExpressAdView", enter);
		Assert.DoesNotContain("AdMob.ShowNativeExpressAdView", enter);
		string shown = Run("wait 0.6");
		Assert.Contains("AdMob.ShowNativeExpressAdView", shown);
		Assert.Contains("Chartboost.showInterstitial Default", shown);
	}

	[Fact]
	public void BriefThenStartShowsTheHud() {
		string brief = ToStage(2);
		Assert.Contains("Clear out all enemies that", brief);
		Assert.DoesNotContain("Enemy:", brief);
		Assert.Contains("AdMob.HideNativeExpressAdView", Run(StartButton));
		string hud = Run("wait 0.1");
		Assert.DoesNotContain("Clear out all enemies that", hud);
		// Stage 2 has 2 + 2/2 = 3 enemies, so the counter reads Enemy:0/3.
		foreach (string part in new[] { "health_Bar", "Enemy:0/3", "zoomButton", "GunShoot_Textures", "pauseButton" }) {
			Assert.Contains(part, hud);
		}
	}

	[Fact]
	public void DragOnTheLeftHalfTurnsTheView() {
		Playing(1);
		// The drag is 156 pixels left and 40 up. That gives yaw -156 × 0.25 = -39 and pitch -40 ×
		// 0.25 = -10. The second drag starts on the right half and leaves the view unchanged.
		Assert.Contains("view: yaw -39 pitch -10", Run("drag 256 300 100 260"));
		Assert.Contains("view: yaw -39 pitch -10", Run("drag 700 300 600 200"));
	}

	[Fact]
	public void FireKillsTheEnemyInTheLineOfFire() {
		Playing(1);
		Enemy[] enemies = Enemies();
		// Stage 1's enemies stand at bearings -39 and -2 degrees. Aiming 5 degrees wide is beyond
		// hitAngle's 3, so the shot misses but still alerts the enemies.
		AimAt(enemies[0], 5);
		Run(Fire, "wait 0.5");
		Assert.Equal(2, EnemyCounter.enemies);
		Assert.True(FPSInputController.enemiesStartAttack);
		AimAt(enemies[0]);
		Assert.Contains("Enemy:1/2", Run(Fire));
		Assert.Equal(1, EnemyCounter.enemies);
		Assert.True(enemies[0] == null);
		AimAt(enemies[1]);
		// A 12-frame drag and an 8-frame hold follow the last shot by less than 0.5 seconds. Shoot
		// refuses the shot, so enemies[1] lives.
		Run(Fire);
		Assert.True(enemies[1] != null);
		Assert.Equal(1, FPSInputController.score);
	}

	[Fact]
	public void ZoomTogglesAndStepsTheScope() {
		Playing(1);
		// Each time the scope opens it is narrower (25, then 15), and closing it returns to 60.
		Assert.Contains("fov 25", Run("tap 90 665"));
		Assert.Contains("fov 60", Run("tap 90 665"));
		Assert.Contains("fov 15", Run("tap 90 665"));
	}

	[Theory]
	[InlineData(false, "Advertisement.Show", "HZVideoAd.show")]
	[InlineData(true, "HZVideoAd.show", "Advertisement.Show")]
	public void PauseFreezesTimeAndShowsAVideo(bool heyzapReady, string shown, string notShown) {
		Playing(1);
		HZVideoAd.available = heyzapReady;
		try {
			// With timeScale at 0, deltaTime is 0 and Time.time stands still. Sixty seconds of
			// frames therefore never reach the 30 second escape.
			string pause = Run(Pause, "wait 60");
			Assert.Contains(shown, pause);
			Assert.DoesNotContain(notShown, pause);
			Assert.Equal(0, Time.timeScale);
			Assert.DoesNotContain("gameOverTexture", pause);
		} finally {
			// HZVideoAd.available is static and would carry into later tests.
			HZVideoAd.available = false;
		}
		Assert.Contains("Enemy:0/2", Run("tap 249 434"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EnemiesReachingTheNextSectorEndTheGame() {
		ToStage(1);
		// Stage 1's enemies escape after 30 and 35 seconds, so the first one escapes inside the
		// second wait.
		string over = Run(StartButton, "wait 29", "wait 2", "wait 1");
		Assert.Contains("Enemies Moved to Next Sector", over);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count(over, "AudioSource.PlayOneShot playerDeathSound"));
		Assert.Equal(1, Count(over, "AdMob.ShowInterstitial"));
		Assert.Contains("Your Objective is to Kill all", Run("tap 600 434"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ReturnedFireKillsTheSniperSilentlyWhenMusicIsOff() {
		// Stage 5 has 4 enemies, and none stands within 3 degrees of yaw 0. Once the shot alerts
		// them, they drain 4 × 2 = 8 health a second.
		ToStage(5);
		PlayerPrefs.SetInt("Music", 1);
		Run(StartButton, Fire);
		string over = Run("wait 27");
		Assert.True(FPSInputController.health < 0);
		Assert.Contains("Mission Failed Due to Sniper Died", over);
		Assert.DoesNotContain("playerDeathSound", over);
	}

	[Fact]
	public void VictoryAfterOneSecondThenNextUnlocksTheNextStage() {
		Playing(1);
		string kills = KillAll();
		Assert.DoesNotContain("missionTexture", kills);
		// Paused time does not count, so the victory has not come yet when play resumes.
		Run(Pause, "wait 3", "tap 249 434");
		Assert.False(FPSInputController.level_Complete);
		string won = Run("wait 1.1", "wait 1");
		Assert.Contains("DrawTexture (0, 150, 1024, 512) missionTexture", won);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count(won, "Advertisement.Show"));
		string next = Run("tap 888 434");
		Assert.Equal(1, PlayerPrefs.GetInt("Level_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectLevel"));
		Assert.Contains("Clear out all enemies that", next);
	}

	[Fact]
	public void LastStageOffersNoNext() {
		Playing(8);
		KillAll();
		// Stage 8 is the last of the eight stages. It offers no next button, and its menu button
		// keeps SelectLevel at 8.
		string won = Run("wait 1.1");
		Assert.DoesNotContain("nextButton", won);
		Run("tap 312 727");
		Assert.Equal("mainmenu", Engine.scene);
		Assert.Equal(8, PlayerPrefs.GetInt("SelectLevel"));
	}
}
