using UnityEngine;

/// <summary>
/// The race result screen; the rate prompt shows over it until the game is rated.
/// </summary>
public class UIComplete : MonoBehaviour
{
	public static UIComplete instance;
	
	public UIButton btContinue;
	
	private void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		
		if(!GameData.hasRate)
		{
			disableControl();
			
			((GameObject)Instantiate(Resources.Load("UIRate"))).GetComponent<UIRate>().show();
		}
	}
	
	public void enableControl()
	{
		btContinue.isEnabled = true;
	}
	
	public void disableControl()
	{
		btContinue.isEnabled = false;
	}
}
