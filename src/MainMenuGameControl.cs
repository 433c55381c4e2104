using UnityEngine;

/// <summary>
/// The main menu's states: each opens its screen under the root in place of the open one, with the
/// top bar on every state but the home page; the shops, the achievement overlay and the pop-up.
/// </summary>
public class MainMenuGameControl : MonoBehaviour
{
	public static MainMenuGameControl instance;
	
	public UIRoot thisRoot;
	
	private GameObject currentUI;
	
	private void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	/// <summary>
	/// isNewState is false when the same state is applied again after an overlay or pop-up.
	/// </summary>
	public void setState(GameState state, bool isNewState = true)
	{
		GlobalData.gameState = state;
		
		UIControlInMainMenu.instance.isShowGold = false;
		UIControlInMainMenu.instance.isShowMoney = false;
		UIControlInMainMenu.instance.isShowAchievement = false;
		
		if(state == GameState.QuickStart)
		{
			showUI("UIQuickStart").GetComponent<UIQuickStart>().show();
		}
		else if(state == GameState.SelectMoto)
		{
			showUI("UISelectMoto");
		}
		else
		{
			hideUI();
		}
		
		showPublic(state != GameState.HomePage);
	}
	
	public void showGold()
	{
		UIControlInMainMenu.instance.isShowGold = true;
		
		showUI("UIGold");
		showPublic(true);
	}
	
	public void showMoney()
	{
		UIControlInMainMenu.instance.isShowMoney = true;
		
		showUI("UIMoney");
		showPublic(true);
	}
	
	public void showAchievement()
	{
		UIControlInMainMenu.instance.isShowAchievement = true;
		
		showPublic(true);
	}
	
	public void showPopWindow()
	{
		UIControlInMainMenu.instance.isShowPopWindow = true;
		
		((GameObject)Instantiate(Resources.Load("UIPopWindow"))).GetComponent<UIPopWindow>().show();
		
		if(UIPublic.instance != null)
		{
			UIPublic.instance.disableControl();
		}
		
		if(UIMoney.instance != null)
		{
			UIMoney.instance.disableControl();
		}
		
		if(UIGold.instance != null)
		{
			UIGold.instance.disableControl();
		}
		
		if(UISelectMoto.instance != null)
		{
			UISelectMoto.instance.disableControl();
		}
	}
	
	public void hidePopWindow()
	{
		if(UIPopWindow.instance != null)
		{
			UIPopWindow.instance.hide();
		}
	}
	
	private GameObject showUI(string uiName)
	{
		hideUI();
		
		currentUI = (GameObject)Instantiate(Resources.Load(uiName));
		currentUI.transform.parent = UIControlInMainMenu.instance.transform;
		
		return currentUI;
	}
	
	private void hideUI()
	{
		if(UIQuickStart.instance != null)
		{
			UIQuickStart.instance.hide();
		}
		
		if(currentUI != null)
		{
			Destroy(currentUI);
			
			currentUI = null;
		}
	}
	
	private void showPublic(bool isShow)
	{
		if(!isShow)
		{
			if(UIPublic.instance != null)
			{
				UIPublic.instance.hide();
			}
			
			return;
		}
		
		if(UIPublic.instance == null)
		{
			Instantiate(Resources.Load("UIPublic"));
		}
		
		UIPublic.instance.show();
	}
}
