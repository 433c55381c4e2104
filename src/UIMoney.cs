using UnityEngine;

/// <summary>
/// The money shop; its contents are not in this code.
/// </summary>
public class UIMoney : MonoBehaviour
{
	public static UIMoney instance;
	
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
