using UnityEngine;

/// <summary>
/// The motorcycle selection screen; its contents are not in this code.
/// </summary>
public class UISelectMoto : MonoBehaviour
{
	public static UISelectMoto instance;
	
	public UIButton btSelect;
	
	private void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void enableControl()
	{
		btSelect.isEnabled = true;
	}
	
	public void disableControl()
	{
		btSelect.isEnabled = false;
	}
}
