using UnityEngine;

/// <summary>
/// Tilt steering: inputRatio is the device's sideways tilt, -1 to 1.
/// </summary>
public class GravityControl : MonoBehaviour
{
	public static GravityControl instance;
	
	public float inputRatio = 0f;
	
	private void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	private void Update()
	{
		inputRatio = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
	}
}
