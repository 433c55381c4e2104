using UnityEngine;

/// <summary>
/// Steering stick: dragging it sideways moves joyStickPosX from -1 to 1; it springs back to 0 when
/// released. A disabled stick does not move.
/// </summary>
public class UIJoyStick : MonoBehaviour
{
	public float joyStickPosX = 0f;
	
	// Pixels of drag from the centre to full lock.
	private float radius = 100f;
	
	private void OnDrag(Vector2 delta)
	{
		if(!enabled)
			return;
		
		joyStickPosX = Mathf.Clamp(joyStickPosX + delta.x/radius, -1f, 1f);
	}
	
	private void OnPress(bool isPressed)
	{
		if(!isPressed)
		{
			resetPos();
		}
	}
	
	public void resetPos()
	{
		joyStickPosX = 0f;
	}
}
