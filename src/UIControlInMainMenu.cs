using UnityEngine;

/// <summary>
/// The main menu's root: the menu's screens hang under it, and it holds which overlay and pop-up
/// mode are open.
/// </summary>
public class UIControlInMainMenu : MonoBehaviour
{
	public static UIControlInMainMenu instance;
	
	public bool isShowGold = false;
	public bool isShowMoney = false;
	public bool isShowAchievement = false;
	
	public bool isShowPopWindow = false;
	public bool isShowGoldNotEnoughPop = false;
	public bool isShowMoneyNotEnoughPop = false;
	public bool isShowVideoReward = false;
	
	private void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
