/*
 * Lists nine tracks for a single quick race. Clicking one sets the play method and a one-lap race,
 * saves the chosen track index and loads the racing scene. show attaches the panel to the menu
 * root, fixes its scale, and shows a full-screen ad and a feature view; hide removes the feature
 * view and destroys the panel.
 */
using UnityEngine;
using adunion;

public class UIQuickStart : MonoBehaviour 
{
	public Color normalColor;
	public Color selectedColor;
	
	public static UIQuickStart instance;
	
	public GameObject[] btTrack = new GameObject[9];
	[HideInInspector]
	public UIRoot thisRoot;
	public Transform scroll;	
	
	private void Awake()
	{
		instance = this;
		
		for(int i = 0; i < 9; ++i)
		{
			UIEventListener.Get(btTrack[i]).onClick = selectTrack;
		}
	}
	
	void OnDestroy() 
	{ 
		instance = null; 
	}
	
	private void selectTrack(GameObject obj)
	{
		GlobalData.currentPlayMethod = PlayMethod.QuickStart;
		GlobalData.laps = 1;
		
		AudioController.instance.play(AudioType.Button_Press);
		
		for(int i = 0; i < 9; ++i)
		{
			// The track index comes from matching the clicked object's name against the nine
			// buttons, so the button names must be distinct.
			if(obj.name.CompareTo(btTrack[i].name) == 0)
			{
                GlobalData.currentTrackID = i;
                
                GameData.setCurrentTrackID(GlobalData.currentTrackID);
                GameData.saveData();
                Loading.loadLevel("Racing");
			}
		}
	}

	public void show()
	{
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		GlobalData.currentPlayMethod = PlayMethod.QuickStart;
        
        Adunion4Unity.Instance.ShowFullScreenAd("11");
        Debug.LogError("+++ AdLocation No.3");
        
        Platform.showFeatureView();
	}
	
	public void hide()
	{
        Platform.hideFeatureView();
		Destroy(gameObject);
	}
    
	private void normaliseScale()
	{
		Transform[] transforms = transform.GetComponentsInChildren<Transform>();
		
		for(int i = 0; i < transforms.Length; ++i)
		{
			transforms[i].localScale = new Vector3 (1,1,1);
		}
		
		if(MainMenuGameControl.instance != null)
		{
			thisRoot = MainMenuGameControl.instance.thisRoot;
		}
		else if(GameController.instance != null)
		{
			thisRoot = GameController.instance.thisRoot;
		}
		
		if(thisRoot != null)
		{
			// Stretches the scroll horizontally by the ratio of the UI root's design aspect to the
			// screen's aspect. A 960 by 640 root on a 1920 by 1080 screen gives
			// 960*1080/(640*1920) = 0.84375.
			scroll.localScale = new Vector3((float)thisRoot.manualWidth * Screen.height/(thisRoot.manualHeight * Screen.width), 
				1, 
				1);
		}
	}
}
