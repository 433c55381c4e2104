/*
 * Drives the main menu through state changes and simulated clicks, then checks which screens,
 * top-bar icons, pop-ups and saved values result. Each test starts with open, which reloads the
 * MainMenu scene through Scene.load and then sets a menu state. Scene.load resets the shared game
 * data and captures console output. The assertions read the singleton instances that are left
 * behind, so a null instance means that screen has been torn down. Scene.count reads the captured
 * output to count button sounds and ad requests.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Read through on every use rather than cached, so each test sees whatever instance the
	/// current scene holds.
	/// </summary>
	private static UIControlInMainMenu menu
	{
		get { return UIControlInMainMenu.instance; }
	}
	
	/// <summary>
	/// Scene.load must run before setState, so the state change runs against freshly reset data and
	/// its printed sounds and ads land in the new capture.
	/// </summary>
	private static void open(GameState state)
	{
		Scene.load("MainMenu");
		MainMenuGameControl.instance.setState(state);
	}
	
	/// <summary>
	/// Fails the test at once if UICamera.click returns false, so a later assertion never runs
	/// after a click that did nothing.
	/// </summary>
	private static void click(UIButton button)
	{
		Assert.True(UICamera.click(button.gameObject));
	}
	
	/// <summary>
	/// Assert.Single fails unless exactly one of the five icons is active, so this checks that the
	/// right icon shows and that the other four are hidden; it returns that object's name.
	/// </summary>
	private static string shownIcon()
	{
		UIPublic bar = UIPublic.instance;
		GameObject[] icons = { bar.careerIcon, bar.quickGameIcon, bar.selectMotoIcon, bar.storeIcon, bar.achievementIcon };
		
		return Assert.Single(icons, icon => icon.active).name;
	}
	
	/// <summary>
	/// Each row pairs a state with the screen object it should create (none is checked for
	/// CareerUI) and the top-bar icon it should light.
	/// </summary>
	[Theory]
	[InlineData(GameState.QuickStart, "UIQuickStart", "quickGameIcon")]
	[InlineData(GameState.SelectMoto, "UISelectMoto", "selectMotoIcon")]
	[InlineData(GameState.CareerUI, null, "careerIcon")]
	public void stateOpensItsScreenWithTheTopBar(GameState state, string screen, string icon)
	{
		// Set before open because Scene.load does not reset money or gold, so the bar must show
		// exactly 500 and 7.
		GameData.currentMoney = 500;
		GameData.currentGold = 7;
		open(state);
		
		if(screen != null)
		{
			Transform shown = GameObject.Find(screen).transform;
			// The screen must hang under the menu and be left at unit scale.
			Assert.Equal(menu.transform, shown.parent);
			Assert.Equal(1f, shown.localScale.x);
		}
		
		Assert.Equal(icon, shownIcon());
		Assert.Equal("500", UIPublic.instance.moneyValue.text);
		Assert.Equal("7", UIPublic.instance.goldValue.text);
		Assert.False(UIPublic.instance.achievementHint.active);
		
		// Going home must drop the top bar and both screens; with ??, the check fails if either
		// screen object still exists.
		MainMenuGameControl.instance.setState(GameState.HomePage);
		Assert.Null(UIPublic.instance);
		Assert.Null(GameObject.Find("UIQuickStart") ?? GameObject.Find("UISelectMoto"));
	}
	
	[Fact]
	public void achievementHintShowsForAClaimableTier()
	{
		// Scene.load fills canGetAchievementIndex with Unknown and nextAchievementGetIndex with
		// zeros; the array references are kept so that each edit is seen by showAchievementHint.
		open(GameState.CareerUI);
		int[] reached = GameData.canGetAchievementIndex;
		int[] next = GameData.nextAchievementGetIndex;
		
		reached[5] = (int)AchievementItemType.None;
		UIPublic.instance.showAchievementHint();
		Assert.False(UIPublic.instance.achievementHint.active);
		
		reached[5] = (int)AchievementItemType.Normal;
		UIPublic.instance.showAchievementHint();
		Assert.True(UIPublic.instance.achievementHint.active);
		
		// A reached Normal tier with next index 0 shows the hint, raising next to 1 hides it, and
		// Silver with next 2 stays hidden.
		next[5] = 1;
		UIPublic.instance.showAchievementHint();
		Assert.False(UIPublic.instance.achievementHint.active);
		
		reached[5] = (int)AchievementItemType.Silver;
		next[5] = 2;
		UIPublic.instance.showAchievementHint();
		Assert.False(UIPublic.instance.achievementHint.active);
	}
	
	[Fact]
	public void trackPickStartsAOneLapRaceOnThatTrack()
	{
		open(GameState.QuickStart);
		// Counts the line the stub ad SDK prints, so opening the screen must request ad 11 exactly
		// once.
		Assert.Equal(1, Scene.count("ad: full-screen ad 11 requested"));
		Assert.True(Platform.isShowFeatureView);
		Assert.Equal(0.84375f, UIQuickStart.instance.scroll.localScale.x);
		
		MainMenuGameControl.instance.setState(GameState.HomePage);
		Assert.False(Platform.isShowFeatureView);
		
		// Laps and play method are set to values other than the defaults, so the asserts prove the
		// track pick overwrites them: 3 laps becomes 1, TimeTrail becomes QuickStart, and track 4
		// is stored and written to PlayerPrefs.txt.
		MainMenuGameControl.instance.setState(GameState.QuickStart);
		GlobalData.laps = 3;
		GlobalData.currentPlayMethod = PlayMethod.TimeTrail;
		Assert.True(UICamera.click(UIQuickStart.instance.btTrack[4]));
		Assert.Equal(1, Scene.count("sound: Button_Press"));
		Assert.Equal(PlayMethod.QuickStart, GlobalData.currentPlayMethod);
		Assert.Equal(1, GlobalData.laps);
		Assert.Equal(4, GlobalData.currentTrackID);
		Assert.Contains("currentTrackID=4", File.ReadAllText("PlayerPrefs.txt"));
		// The race controller exists and the menu controller is gone, so the pick left the menu
		// scene.
		Assert.NotNull(GameController.instance);
		Assert.Null(MainMenuGameControl.instance);
	}
	
	[Fact]
	public void topBarOpensShopsAndAchievementsAndBackClosesThemFirst()
	{
		open(GameState.QuickStart);
		click(UIPublic.instance.btGold);
		Assert.NotNull(UIGold.instance);
		Assert.Null(UIQuickStart.instance);
		Assert.Equal("storeIcon", shownIcon());
		
		click(UIPublic.instance.btBack);
		Assert.False(menu.isShowGold);
		Assert.Null(UIGold.instance);
		Assert.NotNull(UIQuickStart.instance);
		Assert.Equal("quickGameIcon", shownIcon());
		
		click(UIPublic.instance.btAchievement);
		Assert.True(menu.isShowAchievement);
		Assert.Equal("achievementIcon", shownIcon());
		
		click(UIPublic.instance.btBack);
		Assert.False(menu.isShowAchievement);
		Assert.Equal("quickGameIcon", shownIcon());
		
		// With no shop or achievement panel open, back leaves for home; the five clicks in this
		// test (gold, back, achievement, back, back) each play the button sound once.
		click(UIPublic.instance.btBack);
		Assert.Equal(GameState.HomePage, GlobalData.gameState);
		Assert.Null(UIPublic.instance);
		Assert.Equal(5, Scene.count("sound: Button_Press"));
	}
	
	[Fact]
	public void backLeavesTheMoneyShopThenTheMotorcycleScreenThenCareer()
	{
		open(GameState.SelectMoto);
		click(UIPublic.instance.btMoney);
		Assert.NotNull(UIMoney.instance);
		Assert.Equal("storeIcon", shownIcon());
		
		click(UIPublic.instance.btBack);
		Assert.False(menu.isShowMoney);
		Assert.NotNull(UISelectMoto.instance);
		
		click(UIPublic.instance.btBack);
		Assert.Equal(GameState.HomePage, GlobalData.gameState);
		
		// From CareerUI, a single back already goes home and drops the bar.
		MainMenuGameControl.instance.setState(GameState.CareerUI);
		click(UIPublic.instance.btBack);
		Assert.Equal(GameState.HomePage, GlobalData.gameState);
		Assert.Null(UIPublic.instance);
	}
	
	[Fact]
	public void notEnoughPopUpAsksAndYesOpensTheShopOrNoRebuildsTheScreen()
	{
		open(GameState.SelectMoto);
		// The flag is set by hand, so showPopWindow alone decides which pop-up is built.
		menu.isShowGoldNotEnoughPop = true;
		MainMenuGameControl.instance.showPopWindow();
		UIPopWindow pop = UIPopWindow.instance;
		Assert.Equal("Gold not enough,\nsure to buy?", pop.description.text);
		Assert.True(pop.iconCoin.active && pop.btYes.gameObject.active && pop.btNo.gameObject.active);
		Assert.False(pop.iconMoney.active || pop.btOK.gameObject.active);
		// While the pop-up is up, both the bar's back button and the screen's select button are
		// disabled.
		Assert.False(UIPublic.instance.btBack.isEnabled || UISelectMoto.instance.btSelect.isEnabled);
		
		click(pop.btYes);
		Assert.NotNull(UIGold.instance);
		Assert.Null(UIPopWindow.instance);
		Assert.True(UIPublic.instance.btBack.isEnabled);
		// Yes must clear both the flag for this pop-up and the shared pop-up flag.
		Assert.False(menu.isShowGoldNotEnoughPop || menu.isShowPopWindow);
		
		menu.isShowMoneyNotEnoughPop = true;
		MainMenuGameControl.instance.showPopWindow();
		Assert.Equal("Money not enough,\nsure to buy?", UIPopWindow.instance.description.text);
		Assert.True(UIPopWindow.instance.iconMoney.active);
		
		// No closes the pop-up without opening a shop and gives the controls back.
		click(UIPopWindow.instance.btNo);
		Assert.Null(UIPopWindow.instance);
		Assert.Null(UIGold.instance);
		Assert.True(UISelectMoto.instance.btSelect.isEnabled && UIPublic.instance.btBack.isEnabled);
		Assert.False(menu.isShowMoneyNotEnoughPop || menu.isShowPopWindow);
	}
	
	/// <summary>
	/// On the motorcycle screen the reward depends on rewardVideoCount (6 gives gold, 7 gives
	/// money), while each shop at count 0 offers its own currency.
	/// </summary>
	[Theory]
	[InlineData("money", 0, "You get money 100!")]
	[InlineData("gold", 0, "You get gold 1!")]
	[InlineData("moto", 6, "You get gold 1!")]
	[InlineData("moto", 7, "You get money 100!")]
	public void videoRewardSaysWhatTheScreenGives(string screen, int videoCount, string reward)
	{
		open(GameState.SelectMoto);
		GameData.rewardVideoCount = videoCount;
		
		if(screen == "money")
			MainMenuGameControl.instance.showMoney();
		else if(screen == "gold")
			MainMenuGameControl.instance.showGold();
		
		menu.isShowVideoReward = true;
		MainMenuGameControl.instance.showPopWindow();
		UIPopWindow pop = UIPopWindow.instance;
		Assert.Equal(reward, pop.description.text);
		// The coin icon shows only for a gold reward.
		Assert.Equal(reward.Contains("gold"), pop.iconCoin.active);
		Assert.True(pop.title.active);
	}
	
	[Fact]
	public void videoRewardOkGivesTheControlsBackAndRefreshesTheMoney()
	{
		open(GameState.SelectMoto);
		MainMenuGameControl.instance.showMoney();
		menu.isShowVideoReward = true;
		MainMenuGameControl.instance.showPopWindow();
		UIPopWindow pop = UIPopWindow.instance;
		Assert.True(pop.btOK.gameObject.active);
		Assert.False(pop.btYes.gameObject.active || pop.btNo.gameObject.active);
		Assert.False(UIMoney.instance.btBuy.isEnabled || UIPublic.instance.btGold.isEnabled);
		
		// Money changes while the pop-up is open, so seeing 100 after OK proves that OK redraws
		// the bar.
		GameData.currentMoney = 100;
		click(pop.btOK);
		Assert.Null(UIPopWindow.instance);
		Assert.False(menu.isShowVideoReward || menu.isShowPopWindow);
		Assert.True(UIMoney.instance.btBuy.isEnabled && UIPublic.instance.btGold.isEnabled);
		Assert.Equal("100", UIPublic.instance.moneyValue.text);
	}
}
