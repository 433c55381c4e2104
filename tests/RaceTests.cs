/*
 * Loads the Racing scene and advances it with PlayerLoop, pressing, dragging and clicking HUD
 * controls. The tests check the countdown, throttle and brake, steering by joystick, keys and
 * tilt, the HUD readouts, laps, pause and the rate prompt. Before each load, Scene.load resets the
 * saved state, platform and input. Its captured output is counted to check sounds and platform
 * calls. loadAndGo runs three seconds, which the countdown test shows is enough to reach go, so
 * tests that use it start with the controls already enabled.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RaceTests
{
	private static UIPlay hud
	{
		get { return UIPlay.instance; }
	}
	
	private static void loadAndGo()
	{
		Scene.load("Racing");
		PlayerLoop.run(3f);
	}
	
	/// <summary>
	/// Fails the test if the press is not delivered.
	/// </summary>
	private static void press(UIButton button, bool isPressed)
	{
		Assert.True(UICamera.press(button.gameObject, isPressed));
	}
	
	[Fact]
	public void countdownStepsEachSecondWithControlsOffUntilGo()
	{
		Scene.load("Racing");
		PlayerLoop.run(1f);
		
		// After one second the countdown sound has played twice, only the red light is lit, the
		// controls are disabled and the rank reads 4.
		Assert.Equal(2, Scene.count("sound: CountDown321"));
		Assert.True(hud.redLight.active);
		Assert.False(hud.yellowLight.active || hud.greenLight.active);
		Assert.False(hud.btPause.isEnabled || hud.btReduceSpeed.isEnabled || hud.btSwitchVision.isEnabled);
		Assert.Equal("4", hud.rank.text);
		
		PlayerLoop.run(1f);
		Assert.True(hud.yellowLight.active);
		Assert.False(hud.greenLight.active);
		
		PlayerLoop.run(1f);
		// At three seconds the countdown sound has played three times, followed by go, the race
		// has started and the controls are enabled.
		Assert.Equal(3, Scene.count("sound: CountDown321"));
		Assert.Equal(1, Scene.count("sound: CountDownGo"));
		Assert.True(GameController.instance.startRace);
		Assert.True(hud.btPause.isEnabled && hud.btReduceSpeed.isEnabled && hud.btSwitchVision.isEnabled);
		
		PlayerLoop.run(1f);
		Assert.False(hud.countStartTime.active);
	}
	
	[Fact]
	public void throttleHeldBeforeGoRampsAtGoAndBrakePullsItDown()
	{
		Scene.load("Racing");
		// The throttle is pressed at two seconds, before go, so it is only marked ready; this also
		// passes tutorial step 3.
		PlayerLoop.run(2f);
		press(hud.btAddSpeed, true);
		Assert.True(hud.isReadyAddSpeed);
		Assert.True(GameData.hasPassTutorial[3]);
		
		// At 0.25 s past go the ratio is about half, and at 0.75 s past go it is full, so here the
		// ramp lasts roughly half a second.
		PlayerLoop.run(1.25f);
		Assert.InRange(UIPlay.speedRatio, 0.4f, 0.6f);
		
		PlayerLoop.run(0.5f);
		Assert.Equal(1f, UIPlay.speedRatio);
		Assert.True(hud.playerMoto.speed > 0f);
		
		// Release drops the ratio straight to 0, and holding the brake gives -1 and slows the
		// bike.
		press(hud.btAddSpeed, false);
		PlayerLoop.run(0.1f);
		Assert.Equal(0f, UIPlay.speedRatio);
		
		float speed = hud.playerMoto.speed;
		press(hud.btReduceSpeed, true);
		PlayerLoop.run(1f);
		Assert.Equal(-1f, UIPlay.speedRatio);
		Assert.True(hud.playerMoto.speed < speed);
	}
	
	[Fact]
	public void zeroAddSpeedTimeNeverRampsTheThrottle()
	{
		Scene.load("Racing");
		// Set after load but before go; with a zero ramp time the ratio stays at 0 instead of
		// jumping to full.
		hud.addSpeedTime = 0f;
		PlayerLoop.run(3f);
		press(hud.btAddSpeed, true);
		PlayerLoop.run(1f);
		Assert.Equal(0f, UIPlay.speedRatio);
	}
	
	[Fact]
	public void desktopReadsTheInputAxesAndJumpBrakes()
	{
		loadAndGo();
		// Set after the load because Scene.load sets Android; on the desktop player the axes feed
		// the ratios directly, and Jump brings the bike to a stop within two seconds.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Input.axes["Vertical"] = 1f;
		Input.axes["Horizontal"] = -0.5f;
		PlayerLoop.run(1f);
		Assert.Equal(1f, UIPlay.speedRatio);
		Assert.Equal(-0.5f, UIPlay.directionRatio);
		Assert.True(hud.playerMoto.speed > 0f);
		
		Input.axes["Jump"] = 1f;
		PlayerLoop.run(2f);
		Assert.True(UIPlay.isBrake);
		Assert.Equal(0f, hud.playerMoto.speed);
	}
	
	[Fact]
	public void joystickSteersUntilReleasedOrDisabled()
	{
		loadAndGo();
		GameObject stick = hud.directionJoy.gameObject;
		// A 50-unit drag gives a ratio of 0.5, release returns it to 0, and once disableControl
		// has run a drag no longer steers.
		UICamera.drag(stick, new Vector2(50f, 0f));
		PlayerLoop.run(0.1f);
		Assert.Equal(0.5f, UIPlay.directionRatio);
		
		UICamera.press(stick, false);
		PlayerLoop.run(0.1f);
		Assert.Equal(0f, UIPlay.directionRatio);
		
		UICamera.drag(stick, new Vector2(-50f, 0f));
		hud.disableControl();
		UICamera.drag(stick, new Vector2(-50f, 0f));
		PlayerLoop.run(0.1f);
		Assert.Equal(0f, UIPlay.directionRatio);
	}
	
	[Fact]
	public void tiltSteersWithGravityControlAndHidesTheStick()
	{
		Scene.load("Racing");
		GlobalData.isGravityControl = true;
		// Runs during the countdown; an x tilt of 1.5 gives a ratio of 1, and gravity control
		// swaps the joystick for the gravity indicator.
		Input.acceleration = new Vector3(1.5f, 0f, 0f);
		PlayerLoop.run(0.1f);
		Assert.Equal(1f, UIPlay.directionRatio);
		Assert.False(hud.joyStick.active);
		Assert.True(hud.gravity.active);
	}
	
	[Fact]
	public void hudShowsSpeedRankWrongWayAndTheBrakeHint()
	{
		loadAndGo();
		press(hud.btAddSpeed, true);
		PlayerLoop.run(2f);
		Assert.Equal("4", hud.rank.text);
		
		// After seven seconds at full throttle the HUD shows 210 km/h with a full gauge, bestSpeed
		// is saved, the speed achievement reaches Silver, the player leads and the brake hint
		// appears.
		PlayerLoop.run(5f);
		Assert.Equal("210 km/h", hud.speedValue.text);
		Assert.Equal(1f, hud.speedWatchUp.fillAmount);
		Assert.Equal(210, GameData.bestSpeed);
		Assert.Equal((int)AchievementItemType.Silver, GameData.canGetAchievementIndex[(int)AchievementType.SpeedMaster]);
		Assert.Equal("1", hud.rank.text);
		Assert.True(TurtorialManager.instance.hintBrake.active);
		
		// Pressing the brake passes tutorial step 7 and hides the hint.
		press(hud.btReduceSpeed, true);
		Assert.True(GameData.hasPassTutorial[7]);
		Assert.False(TurtorialManager.instance.hintBrake.active);
		press(hud.btReduceSpeed, false);
		
		// A 100-unit right drag held for 1.5 s turns the bike far enough to raise the wrong-way
		// flag.
		UICamera.drag(hud.directionJoy.gameObject, new Vector2(100f, 0f));
		PlayerLoop.run(1.5f);
		Assert.True(hud.wrongDirection.enabled);
	}
	
	[Fact]
	public void speedMasterClimbsOneStepPerFrameOnly()
	{
		Scene.load("Racing");
		PlayerLoop.run(0.1f);
		int[] steps = GameData.canGetAchievementIndex;
		
		// The speed is set by hand one frame at a time: jumping to 134 leaves Unknown, three
		// frames at 80, 107 and 120 reach only Normal, and 134 on the next frame gives Silver.
		hud.playerMoto.speed = 134f;
		PlayerLoop.frame(1f/60f);
		Assert.Equal((int)AchievementItemType.Unknown, steps[0]);
		
		foreach(float speed in new[] { 80f, 107f, 120f })
		{
			hud.playerMoto.speed = speed;
			PlayerLoop.frame(1f/60f);
		}
		
		Assert.Equal((int)AchievementItemType.Normal, steps[0]);
		hud.playerMoto.speed = 134f;
		PlayerLoop.frame(1f/60f);
		Assert.Equal((int)AchievementItemType.Silver, steps[0]);
	}
	
	[Fact]
	public void timeShowsTheClockOfEachPlayMethod()
	{
		Scene.load("Racing");
		PlayerLoop.run(0.1f);
		// 125.7 s shows as 02:05, so the fraction is dropped.
		GameController.instance.levelTime = 125.7f;
		PlayerLoop.frame(1f/60f);
		Assert.Equal("02:05", hud.timeValue.text);
		
		// In KnockOut the clock shows the time left, so 5.5 s appears as 00:05 with a hint of 5.
		GlobalData.currentPlayMethod = PlayMethod.KnockOut;
		GameController.instance.knockOutLeftTime = 5.5f;
		PlayerLoop.frame(1f/60f);
		Assert.Equal("00:05", hud.timeValue.text);
		Assert.True(hud.timeHintInKnockOut.active);
		Assert.Equal("5", hud.timeHintValueInKnockOut.text);
		
		// In TimeTrail, 4.5 s left appears as 00:04 with a hint of 4 and a green channel of 0.
		GlobalData.currentPlayMethod = PlayMethod.TimeTrail;
		GameController.instance.timeTrailTimeLeft = 4.5f;
		PlayerLoop.frame(1f/60f);
		Assert.Equal("00:04", hud.timeValue.text);
		Assert.Equal("4", hud.timeHintInTimaTrail.text);
		Assert.Equal(0f, hud.timeValue.color.g);
		
		// With 70 s left the clock reads 01:10, the hint is hidden and green returns to 100/255.
		GameController.instance.timeTrailTimeLeft = 70f;
		PlayerLoop.frame(1f/60f);
		Assert.Equal("01:10", hud.timeValue.text);
		Assert.False(hud.timeHintInTimaTrail.gameObject.active);
		Assert.Equal(100f/255f, hud.timeValue.color.g);
	}
	
	[Fact]
	public void lapsCountToTheFinishWithTheFinalLapBanner()
	{
		Scene.load("Racing");
		// Set after load, because Scene.load puts laps back to 1.
		GlobalData.laps = 2;
		PlayerLoop.run(3f);
		press(hud.btAddSpeed, true);
		// Ten seconds of throttle reach the final lap of two; eight more finish the race, switch
		// to Complete, disable the throttle and open the result screen, and the counter stays at
		// 2/2.
		PlayerLoop.run(10f);
		Assert.Equal("2/2", hud.lapsValue.text);
		Assert.True(hud.finalLapFlag.active);
		Assert.False(GameController.instance.hasComplete);
		
		PlayerLoop.run(8f);
		Assert.True(GameController.instance.hasComplete);
		Assert.Equal(GameState.Complete, GlobalData.gameState);
		Assert.False(hud.btAddSpeed.isEnabled);
		Assert.NotNull(UIComplete.instance);
		Assert.Equal("2/2", hud.lapsValue.text);
	}
	
	[Fact]
	public void lapCounterClampsAndKnockOutShowsNoLaps()
	{
		loadAndGo();
		// Three passed laps in a one-lap race still show 1/1, and KnockOut shows 0/0.
		hud.playerMoto.hasPassedLaps = 3;
		hud.showLaps();
		Assert.Equal("1/1", hud.lapsValue.text);
		
		GlobalData.currentPlayMethod = PlayMethod.KnockOut;
		hud.showLaps();
		Assert.Equal("0/0", hud.lapsValue.text);
	}
	
	[Fact]
	public void pauseStopsClockAndBike()
	{
		loadAndGo();
		press(hud.btAddSpeed, true);
		PlayerLoop.run(1f);
		Assert.True(UICamera.click(hud.btPause.gameObject));
		Assert.Equal(1, Scene.count("sound: Button_Press"));
		Assert.Equal(GameState.Pause, GlobalData.gameState);
		
		// While paused, neither levelTime nor distance changes over a second.
		float time = GameController.instance.levelTime;
		float distance = hud.playerMoto.distance;
		PlayerLoop.run(1f);
		Assert.Equal(time, GameController.instance.levelTime);
		Assert.Equal(distance, hud.playerMoto.distance);
	}
	
	[Fact]
	public void switchVisionIsHeldWhileTheButtonIs()
	{
		loadAndGo();
		press(hud.btSwitchVision, true);
		Assert.True(GameController.instance.isSwitchVision);
		press(hud.btSwitchVision, false);
		Assert.False(GameController.instance.isSwitchVision);
	}
	
	[Fact]
	public void hintsFadeAndResetWorkWhenCalled()
	{
		loadAndGo();
		// 5 s is shown as two-digit seconds; the add-time hint is gone by 1.1 s, while the out
		// flag lasts past 1.1 s and is gone by 3.1 s.
		hud.showAddTimeHint(5f);
		hud.showOutFlag("Ann");
		Assert.Equal("+ 05s", hud.addTimeHint.text);
		Assert.Equal("Ann out", hud.outFlag.text);
		PlayerLoop.run(1.1f);
		Assert.False(hud.addTimeHint.gameObject.active);
		Assert.True(hud.outFlag.gameObject.active);
		PlayerLoop.run(2f);
		Assert.False(hud.outFlag.gameObject.active);
		
		hud.setToNormalScreen();
		PlayerLoop.run(1f);
		Assert.True(hud.blackScreen.alpha <= 0f);
		hud.setToBlackScreen();
		PlayerLoop.run(1f);
		Assert.True(hud.blackScreen.alpha >= 1f);
		
		// reset clears the screen fade and a held throttle together.
		press(hud.btAddSpeed, true);
		PlayerLoop.run(0.5f);
		hud.reset();
		Assert.Equal(0f, hud.blackScreen.alpha);
		Assert.False(hud.isAddSpeed);
		Assert.Equal(0f, UIPlay.speedRatio);
		
		hud.hide();
		Assert.False(hud.gameObject.active);
	}
	
	[Fact]
	public void ratePromptShowsOverTheResultUntilRated()
	{
		loadAndGo();
		// With levelTime set low, half a second later the result screen is open with the clock at
		// 00:00, and the first result brings the rate prompt, disables continue and saves
		// hasRate=1.
		GameController.instance.levelTime = 0.1f;
		PlayerLoop.run(0.5f);
		Assert.Equal("00:00", hud.timeValue.text);
		Assert.NotNull(UIRate.instance);
		Assert.False(UIComplete.instance.btContinue.isEnabled);
		Assert.True(GameData.hasRate);
		Assert.Contains("hasRate=1", File.ReadAllText("PlayerPrefs.txt"));
		
		// Yes prints the platform's rating-page line, gives continue back and closes the prompt.
		Assert.True(UICamera.click(UIRate.instance.btYes.gameObject));
		Assert.Equal(1, Scene.count("platform: the store's rating page opens"));
		Assert.True(UIComplete.instance.btContinue.isEnabled);
		Assert.Null(UIRate.instance);
		
		loadAndGo();
		// Reloading resets hasRate, so it is set again by hand; with it set, Complete shows no
		// prompt.
		GameData.hasRate = true;
		GameController.instance.setState(GameState.Complete);
		Assert.Null(UIRate.instance);
		Assert.True(UIComplete.instance.btContinue.isEnabled);
	}
}
