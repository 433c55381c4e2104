using UnityEngine;

/// <summary>
/// The race: loads the bikes, counts down 3-2-1-go, runs the play method's clock and completes the
/// race when it runs out or the player has ridden GlobalData.laps laps.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;
	
	public UIRoot thisRoot;
	
	public bool startRace = false;
	public bool isDetectSpeed = false;
	public bool hasComplete = false;
	
	// Held by the HUD's switch-vision button; the camera that reads it is not in this code.
	public bool isSwitchVision = false;
	
	public int startRaceTime = 3;
	public int playerLoadID = 0;
	
	public float levelTime = 180f;
	public float knockOutLeftTime = 60f;
	public float timeTrailTimeLeft = 60f;
	
	private MotorController[] motos;
	
	private void Awake()
	{
		instance = this;
		
		motos = new MotorController[MainPre.amountOfCompetitor + 1];
		
		for(int i = 0; i < motos.Length; ++i)
		{
			motos[i] = new GameObject(i == playerLoadID ? "playerMoto" : "moto" + i).AddComponent<MotorController>();
			
			if(i != playerLoadID)
			{
				motos[i].speed = motos[i].motoMaxSpeed*(0.3f + 0.1f*i);
			}
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	private void Start()
	{
		UIPlay.instance.init();
		UIPlay.instance.disableControl();
		
		// The accelerate button stays on, so a press before go is held ready for the start.
		UIPlay.instance.btAddSpeed.isEnabled = true;
		
		countDown();
	}
	
	/// <summary>
	/// One step a second: 3, 2, 1, go; the lights hide a second after go.
	/// </summary>
	private void countDown()
	{
		if(startRaceTime < 0)
		{
			UIPlay.instance.hideStartTime();
			
			return;
		}
		
		UIPlay.instance.showStartTime(startRaceTime);
		
		if(startRaceTime == 0)
		{
			startRace = true;
			isDetectSpeed = true;
			
			UIPlay.instance.enableControl();
		}
		
		--startRaceTime;
		
		Invoke("countDown", 1f);
	}
	
	private void Update()
	{
		if(!startRace || hasComplete)
			return;
		
		if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
		{
			knockOutLeftTime = countDownClock(knockOutLeftTime);
		}
		else if(GlobalData.currentPlayMethod == PlayMethod.TimeTrail)
		{
			timeTrailTimeLeft = countDownClock(timeTrailTimeLeft);
		}
		else
		{
			levelTime = countDownClock(levelTime);
		}
		
		if(!hasComplete && motos[playerLoadID].hasPassedLaps >= GlobalData.laps)
		{
			setState(GameState.Complete);
		}
	}
	
	private float countDownClock(float timeLeft)
	{
		timeLeft -= Time.deltaTime;
		
		if(timeLeft <= 0f)
		{
			timeLeft = 0f;
			
			setState(GameState.Complete);
		}
		
		return timeLeft;
	}
	
	/// <summary>
	/// 1 plus the bikes further along the track.
	/// </summary>
	public int getMotoRank(int id)
	{
		int motoRank = 1;
		
		foreach(MotorController moto in motos)
		{
			if(moto.distance > motos[id].distance)
			{
				++motoRank;
			}
		}
		
		return motoRank;
	}
	
	public void setState(GameState state)
	{
		GlobalData.gameState = state;
		
		if(state == GameState.Pause)
		{
			Time.timeScale = 0f;
		}
		else if(state == GameState.Complete)
		{
			hasComplete = true;
			
			UIPlay.instance.disableControl();
			
			((GameObject)Instantiate(Resources.Load("UIComplete"))).GetComponent<UIComplete>().show();
		}
	}
}
