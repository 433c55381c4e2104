/*
 * Runs the main menu's shared top bar: the achievement, back, gold and money buttons, the money
 * and gold labels, an achievement hint and an icon for the current screen. show attaches the bar
 * under the menu root, resets its scale, then sets the icon, the hint and the balances.
 * UIPopWindow calls enableControl and refreshMoneyAndGold on it when a popup closes.
 */
using UnityEngine;

public class UIPublic : MonoBehaviour 
{
	public UIButton btAchievement;
	public UIButton btBack;
	public UIButton btGold;
	public UIButton btMoney;
	
	public GameObject uiStateIcon;
	public GameObject careerIcon;
	public GameObject quickGameIcon;
	public GameObject selectMotoIcon;
	public GameObject storeIcon;
	public GameObject achievementIcon;
	
	public UILabel moneyValue;
	public UILabel goldValue;
	
	public static UIPublic instance;
	
	public GameObject achievementHint;
	
	private void Awake()
	{
		instance = this;
		
		UIEventListener.Get(btAchievement.gameObject).onClick = achievement;
		UIEventListener.Get(btBack.gameObject).onClick = back;
		UIEventListener.Get(btGold.gameObject).onClick = buyGold;
		UIEventListener.Get(btMoney.gameObject).onClick = buyMoney;
	}
	
	void OnDestroy() 
	{ 
		instance = null; 
	}
	
	private void achievement(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		
		MainMenuGameControl.instance.showAchievement();
	}
	
	/// <summary>
	/// Back closes an open overlay first, checking gold, then money, then achievement; it re-enters
	/// the current state and clears that overlay's flag. Only when no overlay is open does it go
	/// from the motorbike, quick-game or career screen to the home page. Other states do nothing.
	/// </summary>
	private void back(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		
		if(UIControlInMainMenu.instance.isShowGold)
		{
			MainMenuGameControl.instance.setState(GlobalData.gameState, false);
			
			UIControlInMainMenu.instance.isShowGold = false;
		}
		else if(UIControlInMainMenu.instance.isShowMoney)
		{
			MainMenuGameControl.instance.setState(GlobalData.gameState, false);
			
			UIControlInMainMenu.instance.isShowMoney = false;
		}
		else if(UIControlInMainMenu.instance.isShowAchievement)
		{
			MainMenuGameControl.instance.setState(GlobalData.gameState, false);
			
			UIControlInMainMenu.instance.isShowAchievement = false;
		}
		else if(GlobalData.gameState == GameState.SelectMoto)
		{
			MainMenuGameControl.instance.setState(GameState.HomePage);
		}
		else if(GlobalData.gameState == GameState.QuickStart)
		{
			MainMenuGameControl.instance.setState(GameState.HomePage);
		}
		else if(GlobalData.gameState == GameState.CareerUI)
		{
			MainMenuGameControl.instance.setState(GameState.HomePage);
		}
		
	}
	
	private void buyGold(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		
		MainMenuGameControl.instance.showGold();
	}
	
	private void buyMoney(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		
		MainMenuGameControl.instance.showMoney();
	}

	public void refreshMoneyAndGold()
	{
		moneyValue.text = GameData.currentMoney.ToString();
		goldValue.text = GameData.currentGold.ToString();
	}

	public void show()
	{
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();	
		
		gameObject.SetActiveRecursively(true);
		
		showIcon();
		
		showAchievementHint();
		
		refreshMoneyAndGold();
	}
	
	/// <summary>
	/// The hint shows if any of the eight achievements has a stage left that is already reachable.
	/// For example, next index 1, 3 stages and reachable index 2 turn it on. Both GameData arrays
	/// and achievementItems need at least eight entries.
	/// </summary>
	public void showAchievementHint()
	{
		achievementHint.gameObject.SetActiveRecursively(false);
		
		for(int i = 0; i < 8; ++i)
		{
			if(GameData.nextAchievementGetIndex[i] < AchievementData.achievementItems[i].num)
			{
				if(GameData.canGetAchievementIndex[i] >= GameData.nextAchievementGetIndex[i])
				{
					achievementHint.gameObject.SetActiveRecursively(true);
					 
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the icon area, then turns on at most one icon: the store icon for a gold or money
	/// overlay, else the achievement icon, else the icon for the current state. Other states show
	/// none.
	/// </summary>
	private void showIcon()
	{
        uiStateIcon.gameObject.SetActiveRecursively(false);
		
		if(UIControlInMainMenu.instance.isShowGold || UIControlInMainMenu.instance.isShowMoney)
		{
			storeIcon.SetActiveRecursively(true);
			
			return;
		}
		
		if(UIControlInMainMenu.instance.isShowAchievement)
		{
			achievementIcon.SetActiveRecursively(true);
			
			return;
		}
		
		switch(GlobalData.gameState)
		{
			case GameState.CareerUI:
				careerIcon.SetActiveRecursively(true);
			break;
			
			case GameState.QuickStart:
				quickGameIcon.SetActiveRecursively(true);
			break;
			
			case GameState.SelectMoto:
				selectMotoIcon.SetActiveRecursively(true);
			break;
			
		}
		
	}

	public void hide()
	{
		Destroy(gameObject);
	}
	
	private void normaliseScale()
	{
		Transform[] transforms = transform.GetComponentsInChildren<Transform>();
		
		for(int i = 0; i < transforms.Length; ++i)
		{
			transforms[i].localScale = new Vector3 (1,1,1);
		}		
	}
	
	public void disableControl()
	{
		btAchievement.isEnabled = false;
		btBack.isEnabled = false;
		btGold.isEnabled = false;
		btMoney.isEnabled = false;
	}
	
	public void enableControl()
	{
		btAchievement.isEnabled = true;
		btBack.isEnabled = true;
		btGold.isEnabled = true;
		btMoney.isEnabled = true;
	}
}
