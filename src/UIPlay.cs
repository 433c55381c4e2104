/*
 * Drives the in-race HUD and turns touch or keyboard input into the static throttle, steering and
 * brake values. Awake wires the pause, throttle, brake and camera buttons to handlers that only
 * set press flags. FixedUpdate then turns those flags, the joystick or the tilt input into
 * speedRatio and directionRatio. Update reads the player's MotorController every frame to refresh
 * the speed gauge, timer, rank, wrong-way warning and screen fade, and it also records best speed
 * and the speed-achievement stage. init must run before the first Update, because it finds
 * playerMoto and computes the throttle ramp rate.
 */
using UnityEngine;

public class UIPlay : MonoBehaviour 
{	
	public GameObject gravity;
	public GameObject joyStick;
	
	public UIButton btPause;
	public UIButton btAddSpeed;
	public UIButton btReduceSpeed;
	public UIButton btSwitchVision;
	
	public UISprite wrongDirection;
	public UISprite blackScreen;
	
	public UILabel lapsValue;
	public UILabel speedValue;
	public UILabel timeValue;
	public UILabel rank;
	public UILabel outFlag;
	
	public GameObject finalLapFlag;
	public GameObject countStartTime;
	public GameObject redLight;
	public GameObject yellowLight;
	public GameObject greenLight;
	
	/// <summary>
	/// Throttle input kept in -1..1 on Android: it ramps toward 1 while accelerating and toward -1
	/// while braking, and a value of the wrong sign snaps to 0 when its button is released.
	/// </summary>
	public static float speedRatio = 0;
	
	public UIJoyStick directionJoy;
	public UISprite speedWatchUp;
	/// <summary>
	/// Seconds for the throttle to ramp from 0 to full. Zero makes init skip setting acc, so acc
	/// keeps its previous value (0 on the first init).
	/// </summary>
	public float addSpeedTime;
	public float directionJoyLeprpSpeed;
	public float alphaChangeSpeed = 2f;
	
	/// <summary>
	/// Fade requests for blackScreen. Update steps the alpha while one is set and clears it when
	/// the alpha reaches its end, and the two setters keep at most one of them set.
	/// </summary>
	private bool isSetNormalScreen = false;
	private bool isSetBlackScreen = false;
	
	public static float directionRatio;
	
	/// <summary>
	/// Only written off Android, from the Jump button; reset and init clear it.
	/// </summary>
	public static bool isBrake;
	
	[HideInInspector]
	public MotorController playerMoto;
	
	public UILabel timeHintInTimaTrail;
	public GameObject timeHintInKnockOut;
	public UILabel timeHintValueInKnockOut;
	
	/// <summary>
	/// Ramp rate per second, 1/addSpeedTime. For addSpeedTime 2 it is 0.5, so full throttle takes
	/// two seconds of fixed steps.
	/// </summary>
	private float acc;
	
	public UILabel addTimeHint;
	
	public static UIPlay instance;
	
	private float showSpeed;
	private float speedPercent;
	
	private void Awake()
	{
        instance = this;
		
		UIEventListener.Get(btPause.gameObject).onClick 	   = pause;
		
		UIEventListener.Get(btAddSpeed.gameObject).onPress     = addSpeed;
		
		UIEventListener.Get(btReduceSpeed.gameObject).onPress  = reduceSpeed;
		
		UIEventListener.Get(btSwitchVision.gameObject).onPress = switchVision;
	}
	
	void OnDestroy() 
	{ 
		instance = null; 
	}
	
	/// <summary>
	/// True while the throttle button is held. It lets FixedUpdate switch isAddSpeed on once the
	/// race starts if the button was pressed during the countdown.
	/// </summary>
	private bool isBtAddSpeedPressed = false;
	
	public bool isReduceSpeed = false;
	
	public bool isAddSpeed = false;
	
	/// <summary>
	/// Set instead of isAddSpeed when the throttle is pressed before startRace; cleared on release
	/// and by show.
	/// </summary>
	public bool isReadyAddSpeed = false;
	
	/// <summary>
	/// Returns the HUD to its start-of-race look. It clears every press and fade flag, makes the
	/// black overlay transparent, zeroes the shared input statics and restores the grey timer
	/// colour that the time-trail warning may have turned red, then runs show.
	/// </summary>
	public void reset()
	{
		isReduceSpeed      = false;
		isAddSpeed         = false;
		isBtAddSpeedPressed= false;
		isReadyAddSpeed    = false;
		isSetBlackScreen   = false;
		isSetNormalScreen  = false;
		
		blackScreen.alpha  = 0f;
		
		speedRatio     = 0f;
		directionRatio = 0f;
		isBrake        = false;
		
		timeValue.color = new Color(100f/255f, 100f/255f, 100f/255f);

		show();
	}
	
	public void init()
	{
		speedRatio     = 0f;
		directionRatio = 0f;
		isBrake        = false;
		
		// Time.deltaTime, used by the fades and the throttle ramp, is scaled by this value.
		Time.timeScale 		= 1f;
		
        // Looks up the object named exactly "playerMoto". Update reads playerMoto.speed without a
        // null check, so this lookup must succeed before the HUD updates.
        playerMoto = GameObject.Find("playerMoto").GetComponent<MotorController>();
		
		// Avoids dividing by zero when addSpeedTime is 0.
		if(!PublicTools.isFloatEqual(0f, addSpeedTime))
		{
			acc = 1f/addSpeedTime;
		}
		
		show();
	}
	
	/// <summary>
	/// Locks all on-screen input, and the joystick is also recentred through resetPos.
	/// </summary>
	public void disableControl()
	{
		btPause.isEnabled 			 = false;
		btAddSpeed.isEnabled 		 = false;
		btReduceSpeed.isEnabled 	 = false;
		directionJoy.enabled 		 = false;
		directionJoy.resetPos();
		btSwitchVision.isEnabled 	 = false;
	}
	
	public void enableControl()
	{
		btPause.isEnabled 			 = true;
		
		if(!btAddSpeed.isEnabled)
		{
			btAddSpeed.isEnabled 		 = true;
		}
		
		btReduceSpeed.isEnabled 	 = true;
		directionJoy.enabled 		 = true;
		btSwitchVision.isEnabled 	 = true;
	}
	
	public void showAddTimeHint(float addedTime)
	{
		// Two-digit format: 5 seconds shows "+ 05s" and 12 shows "+ 12s". The label hides itself
		// one second later through Invoke.
		addTimeHint.text = "+ " + addedTime.ToString("00") + "s";
		
		addTimeHint.gameObject.SetActiveRecursively(true);
	
		Invoke("hideAddTimeHint", 1f);
	}
				
	public void hideAddTimeHint()
	{
		addTimeHint.gameObject.SetActiveRecursively(false);
	}
	
	public void setToBlackScreen()
	{
		isSetBlackScreen = true;
		isSetNormalScreen = false;
	}
	
	public void setToNormalScreen()
	{
		isSetNormalScreen = true;
		isSetBlackScreen = false;
	}
	
	/// <summary>
	/// Clears the press flags so no throttle or brake stays latched. It then activates the whole
	/// HUD and turns the transient pieces back off, because SetActiveRecursively(true) also turned
	/// them on.
	/// </summary>
	public void show()
    {
		isBtAddSpeedPressed = false;
		isAddSpeed 			= false;
		isReadyAddSpeed 	= false;
		isReduceSpeed 		= false;
		
        gameObject.SetActiveRecursively(true);
		outFlag.gameObject.SetActiveRecursively(false);
		addTimeHint.gameObject.SetActiveRecursively(false);
		timeHintInKnockOut.SetActiveRecursively(false);
		timeHintInTimaTrail.gameObject.SetActiveRecursively(false);
		finalLapFlag.SetActiveRecursively(false);
		// showLaps can re-show the final-lap flag if the player is already on the last lap.
		showLaps();
		
		wrongDirection.enabled = false;
		
		// The countdown lights stay visible only until the race has started.
		if(GameController.instance.startRace)
		{
			countStartTime.gameObject.SetActiveRecursively(false);
		}
		
		// Shows either the tilt panel or the joystick panel, according to the saved control
		// setting.
		setControl(GlobalData.isGravityControl);
    }
	
	private void showOutTimeHint(int timeNum)
	{
		timeHintValueInKnockOut.text = timeNum.ToString();
	}
	
	private void hideOutTimeHint()
	{
		timeHintInKnockOut.SetActiveRecursively(false);
	}
	
	public void showOutFlag(string name)
	{
		outFlag.gameObject.SetActiveRecursively(true);
		outFlag.text = name + " out";
		
		Invoke("hideOutFlag", 3f);
	}
	
	private void hideOutFlag()
	{
		outFlag.gameObject.SetActiveRecursively(false);
	}
	
	public void showTimeTrailHint(int timeNum)
	{
		timeHintInTimaTrail.text = timeNum.ToString();
	}
	
	public void hideTimeTrailHint()
	{
		timeHintInTimaTrail.gameObject.SetActiveRecursively(false);
	}
	
	private void showFinalLap()
	{
		if(!GameController.instance.startRace)
			return;
		
		finalLapFlag.SetActiveRecursively(true);
		
		Invoke("hideFinalLap", 3f);
	}
	
	private void hideFinalLap()
	{
		finalLapFlag.SetActiveRecursively(false);
	}
	
	private void setControl(bool isGravityControl)
	{
		gravity.gameObject.SetActiveRecursively(isGravityControl);
		joyStick.gameObject.SetActiveRecursively(!isGravityControl);
	}

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
    }
	
	private void Update()
	{	
		// Prompts the brake tutorial while speed detection is on, the bike is above 90 and not
		// crashed, and the race is not complete. The call repeats on every such frame until
		// tutorial 7 is marked passed.
		if(GameController.instance.isDetectSpeed && playerMoto.speed > 90f && !GameData.hasPassTutorial[7] 
			&& !playerMoto.isCrash && !GameController.instance.hasComplete && GlobalData.gameState != GameState.Complete)
		{
			TurtorialManager.instance.onHintBrake();
		}
		
		if(isSetBlackScreen)
		{
			// At alphaChangeSpeed 2 the overlay goes from 0 to 1 in about half a second.
			blackScreen.alpha += (Time.deltaTime * alphaChangeSpeed);
			
			if(blackScreen.alpha >= 1f)
			{
				isSetBlackScreen = false;
			}
		}
		else if(isSetNormalScreen)
		{	
			blackScreen.alpha -= (Time.deltaTime * alphaChangeSpeed);
			
			if(blackScreen.alpha <= 0)
			{
				isSetNormalScreen = false;
			}
		}
		
		// The gauge fill is the bike's speed as a fraction of motoMaxSpeed, clamped to 0..1.
		speedPercent = Mathf.Clamp01(playerMoto.speed/playerMoto.motoMaxSpeed);

		speedWatchUp.fillAmount = speedPercent;
		
		// Displayed speed is 1.5 times the bike's speed value, so 100 shows as "150 km/h". Best
		// speed stores this displayed value, truncated.
		showSpeed = playerMoto.speed * 1.5f;
		
		if( showSpeed > GameData.bestSpeed)
		{
			GameData.bestSpeed = (int)showSpeed;	
		}
		
		// The speed achievement moves one stage per frame, and only while the displayed speed is
		// in the band for its current stage. Unknown becomes Ready at 120 to 160, Ready becomes
		// None at 160 to 180, None becomes Normal at 180 to 200, and Normal becomes Silver at 200
		// and above. A stage outside its band does not advance.
		if(showSpeed >= 200)
		{
			if(GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] == (int)AchievementItemType.Normal)
			{
				GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] = (int)AchievementItemType.Silver;
			}
		}
		else if(showSpeed >= 180)
		{
			if(GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] == (int)AchievementItemType.None)
			{
				GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] = (int)AchievementItemType.Normal;
			}
		}
		else if(showSpeed >= 160)
		{
			if(GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] == (int)AchievementItemType.Ready)
			{
				GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] = (int)AchievementItemType.None;
			}
		}
		else if(showSpeed >= 120)
		{
			if(GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] == (int)AchievementItemType.Unknown)
			{
				GameData.canGetAchievementIndex[(int)(AchievementType.SpeedMaster)] = (int)AchievementItemType.Ready;
			}
		}
		
		speedValue.text    = (showSpeed).ToString("000") + " km/h";
		
		// Race and knockout modes show the time from GameController; knockout uses
		// knockOutLeftTime instead of levelTime.
		if(GlobalData.currentPlayMethod != PlayMethod.TimeTrail)
		{
			float levelLeftTime = GameController.instance.levelTime;
			
			if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
			{
				levelLeftTime = GameController.instance.knockOutLeftTime;
			}
			
			// Example: 125.7 seconds gives minute 2 and s 5, shown as "02:05".
			int minute = (int)(levelLeftTime/60f);
			
			int s = (int)(levelLeftTime%60f);
			
			timeValue.text     = minute.ToString("00") + ":" + s.ToString("00");
			
			if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
			{
				// The knockout countdown hint appears only when more than zero and at most six
				// seconds are left. It shows the whole seconds left, so 4.6 shows 4.
				if(GameController.instance.knockOutLeftTime > 0f && GameController.instance.knockOutLeftTime <= 6f)
				{
					if(!timeHintInKnockOut.active)
					{
						timeHintInKnockOut.SetActiveRecursively(true);
					}
					
					showOutTimeHint((int)GameController.instance.knockOutLeftTime);
				}
				else
				{
					if(timeHintInKnockOut.active)
					{
						hideOutTimeHint();
					}
				}
			}
		}
		else
		{
			float timeTrailSec = GameController.instance.timeTrailTimeLeft;
			
			int minute = (int)(timeTrailSec/60f);
			
			int s = (int)(timeTrailSec%60f);
			
			timeValue.text = minute.ToString("00") + ":" + s.ToString("00");
			
			// At six seconds or less the time-trail hint is activated, and the timer turns red
			// once, at activation. The hint shows the seconds part s. Above six seconds the hint
			// is hidden and the grey colour restored.
			if(timeTrailSec <= 6f)
			{
				if(!timeHintInTimaTrail.gameObject.active)
				{
					timeHintInTimaTrail.gameObject.SetActiveRecursively(true);
					
					timeValue.color = new Color(1f, 0f, 0f, 1f);
				}
				
				showTimeTrailHint(s);
			}
			else
			{
				if(timeHintInTimaTrail.gameObject.active)
				{
					hideTimeTrailHint();
					
					timeValue.color = new Color(100f/255f, 100f/255f, 100f/255f);
				}
			}
		}
		
		if(GameController.instance.startRace)
		{
			rank.text = GameController.instance.getMotoRank(GameController.instance.playerLoadID).ToString();
		}
		else
		{
			// Before the start the player is shown as last: with 5 competitors the rank reads 6.
			rank.text = (MainPre.amountOfCompetitor + 1).ToString();
		}

        if (playerMoto != null)
        {
            if (playerMoto.isWrongDirection)
            {
                wrongDirection.enabled = true;
            }
            else
            {
                wrongDirection.enabled = false;
            }
        }
		
	}
	
	/// <summary>
	/// Holds the camera-switch flag on GameController for as long as the button is pressed.
	/// </summary>
	private void switchVision(GameObject obj, bool isPressed)
	{
		if(isPressed)
		{
			GameController.instance.isSwitchVision = true;
		}
		else
		{
			GameController.instance.isSwitchVision = false;
		}
	}
	
	/// <summary>
	/// A press before the race sets isReadyAddSpeed, and a press during the race sets isAddSpeed;
	/// release clears all three flags. Every press also feeds the tutorial until tutorial 3 is
	/// passed.
	/// </summary>
	private void addSpeed(GameObject obj, bool isPressed)
	{
		if(isPressed)
		{
			isBtAddSpeedPressed = true;
			
			if(GameController.instance.startRace)
			{
				isAddSpeed 		= true;
			}
			else
			{
				isReadyAddSpeed = true;
			}
			
			if(!GameData.hasPassTutorial[3])
			{
				TurtorialManager.instance.onButtonClick();
			}
		}
		else
		{
			isBtAddSpeedPressed = false;
			
			isAddSpeed 			= false;
			isReadyAddSpeed 	= false;
		}
	}
	
	/// <summary>
	/// Holds isReduceSpeed for as long as the brake button is pressed. Presses feed the tutorial
	/// until tutorial 7 is passed.
	/// </summary>
	private void reduceSpeed(GameObject obj, bool isPressed)
	{
		if(isPressed)
		{
			isReduceSpeed 			= true;
			
			if(!GameData.hasPassTutorial[7])
			{
				TurtorialManager.instance.onButtonClick();
			}
		}
		else
		{
			isReduceSpeed 			= false;
		}
	}

    private void pause(GameObject obj)
    {
		AudioController.instance.play(AudioType.Button_Press);
		
        GameController.instance.setState(GameState.Pause);
    }
	
	/// <summary>
	/// Knockout has no laps, so the counter reads 0/0. Otherwise it shows the current lap, one more
	/// than the laps passed, capped at the total. With 3 laps, 2 passed shows 3/3 and triggers the
	/// final-lap flag, and 3 passed still shows 3/3.
	/// </summary>
	public void showLaps()
	{
		if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
		{
			lapsValue.text = "0/0";
			
			return;
		}
		
		if(GlobalData.currentPlayMethod != PlayMethod.KnockOut && playerMoto.hasPassedLaps + 1 == GlobalData.laps)
		{
			showFinalLap();
		}
		
		int lapIndex = playerMoto.hasPassedLaps + 1;
		
		if(lapIndex > GlobalData.laps)
		{
			lapIndex = GlobalData.laps;
		}
		
		lapsValue.text = lapIndex.ToString() + "/" + GlobalData.laps.ToString();
	}
	
	/// <summary>
	/// Plays the countdown beep while startRaceTime is still above zero, and the start sound once
	/// it is not. Activating countStartTime turns all lights back on first. At time 2 only red is
	/// left showing, at time 1 red and yellow are left, and any other value shows all three.
	/// </summary>
	public void showStartTime(int time)
	{
		if(GameController.instance.startRaceTime > 0)
		{
			AudioController.instance.play(AudioType.CountDown321);	
		}
		else
		{
			AudioController.instance.play(AudioType.CountDownGo);
		}
		
		countStartTime.gameObject.SetActiveRecursively(true);
		
		if(time == 2)
		{
			greenLight.SetActiveRecursively(false);
			yellowLight.SetActiveRecursively(false);
		}
		else if(time == 1)
		{
			greenLight.SetActiveRecursively(false);
		}
	}
	
	public void hideStartTime()
	{
		countStartTime.gameObject.SetActiveRecursively(false);
	}

	private void FixedUpdate()
	{
		// Starts acceleration at the race start if the throttle button was already held during the
		// countdown.
		if(!isAddSpeed && isBtAddSpeedPressed && GameController.instance.startRace)
		{
			isAddSpeed = true;
		}
		
		// Touch path: steering comes from tilt or from the joystick's x position, and the throttle
		// ramps by acc per second.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(GlobalData.isGravityControl)
			{
				directionRatio = GravityControl.instance.inputRatio;
			}
			else
			{
				directionRatio = directionJoy.joyStickPosX;
			}
			
			
			if(isAddSpeed)
			{
				// With both buttons held, the increase is skipped while the brake branch below
				// still lowers the ratio, so braking wins.
				if(!isReduceSpeed)
				{
					speedRatio   += Time.deltaTime*acc;
					
					if(speedRatio > 1f)
					{
						speedRatio = 1f;	
					}
				}				
			}
			else
			{
				// Releasing the throttle drops any forward ratio to 0 at once rather than ramping
				// it down.
				if(speedRatio > 0)
				{
					speedRatio = 0;
				}
			}
			
			if(isReduceSpeed)
			{
				speedRatio -= Time.deltaTime*acc;
					
				if(speedRatio < -1f)
				{
					speedRatio = -1f;
				}
			}
			else
			{
				if(speedRatio < 0)
				{
					speedRatio = 0;
				}
			}
		}
		else
		{
			// Other platforms read the Horizontal and Vertical axes and the Jump button directly,
			// with no ramp.
			directionRatio = Input.GetAxis("Horizontal");
			speedRatio     = Input.GetAxis("Vertical");
			
			isBrake = Input.GetButton("Jump");
		}
	}
}
