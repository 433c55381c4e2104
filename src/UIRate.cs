/*
 * Asks the player to rate the game. show records that the prompt was shown and saves it. Either
 * button plays the click sound, gives UIComplete its controls back and destroys the prompt, and
 * Yes first opens the rating page through Platform.
 */
using UnityEngine;

public class UIRate : MonoBehaviour 
{
	public static UIRate instance;
	
	public UIButton btYes;
	public UIButton btNo;
	
	private void Awake()
	{
		instance = this;
		
		UIEventListener.Get(btYes.gameObject).onClick = gotoRate;
		UIEventListener.Get(btNo.gameObject).onClick = noRate;
	}
	
	private void gotoRate(GameObject obj)
	{
		Platform.rating();
		
		onButtonClick();
	}
	
	private void noRate(GameObject obj)
	{
		onButtonClick();
	}
	
	private void onButtonClick()
    {
        AudioController.instance.play(AudioType.Button_Press);
        
        UIComplete.instance.enableControl();
        hide();
    }
	
	void OnDestroy() 
	{ 
		instance = null; 
	}
	
	public void show()
	{	
		// The flag is saved when the prompt is shown, not when it is answered.
		GameData.hasRate = true;
		GameData.setHasRate(true);
		
		GameData.saveData();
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
}
