using UnityEngine;

/// <summary>
/// The gold shop; its contents are not in this code.
/// </summary>
public class UIGold : MonoBehaviour
{
	public static UIGold instance;
	
	public UIButton btBuy;
	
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
		btBuy.isEnabled = true;
	}
	
	public void disableControl()
	{
		btBuy.isEnabled = false;
	}
}
