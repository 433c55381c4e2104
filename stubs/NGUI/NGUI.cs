// Stand-in for the NGUI widgets, UIEventListener and UICamera's touch input; draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f);
	
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth;
	public int manualHeight;
}

/// <summary>
/// Receives NGUI's messages on its object and hands them to the delegates set on it.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
	
	private void OnClick()
	{
		if(onClick != null)
			onClick(gameObject);
	}
	
	private void OnPress(bool isPressed)
	{
		if(onPress != null)
			onPress(gameObject, isPressed);
	}
}

/// <summary>
/// The touch input the host drives: a touch reaches an object only while it is active and, if it
/// has a UIButton, while that is enabled; it returns whether it did.
/// </summary>
public static class UICamera
{
	public static bool click(GameObject go)
	{
		return send(go, "OnClick", null);
	}
	
	public static bool press(GameObject go, bool isPressed)
	{
		return send(go, "OnPress", isPressed);
	}
	
	public static bool drag(GameObject go, Vector2 delta)
	{
		return send(go, "OnDrag", delta);
	}
	
	private static bool send(GameObject go, string methodName, object value)
	{
		UIButton button = go.GetComponent<UIButton>();
		
		if(!go.active || (button != null && !button.isEnabled))
			return false;
		
		go.SendMessage(methodName, value);
		
		return true;
	}
}
