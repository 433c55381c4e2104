using UnityEngine;

/// <summary>
/// A bike on a looped track. The player's ("playerMoto") speeds up and slows down by
/// UIPlay.speedRatio and turns by UIPlay.directionRatio; competitors ride at the steady speed they
/// were given, as their AI is not in this code. Nothing moves before the start or after the finish.
/// </summary>
public class MotorController : MonoBehaviour
{
	public float speed = 0f;
	public float motoMaxSpeed = 140f;
	
	public bool isCrash = false;
	public bool isWrongDirection = false;
	
	public int hasPassedLaps = 0;
	
	// Distance ridden along the track, and the heading in degrees from the track's way.
	public float distance = 0f;
	public float direction = 0f;
	
	private float acceleration = 30f;
	private float turnSpeed = 90f;
	private float trackLength = 1000f;
	
	private void FixedUpdate()
	{
		if(!GameController.instance.startRace || GameController.instance.hasComplete)
			return;
		
		if(name == "playerMoto")
		{
			float ratio = UIPlay.isBrake ? -1f : UIPlay.speedRatio;
			
			speed = Mathf.Clamp(speed + ratio*acceleration*Time.deltaTime, 0f, motoMaxSpeed);
			
			direction += UIPlay.directionRatio*turnSpeed*Time.deltaTime;
			
			isWrongDirection = Mathf.Cos(direction*Mathf.Deg2Rad) < 0f;
		}
		
		distance += speed*Mathf.Cos(direction*Mathf.Deg2Rad)*Time.deltaTime;
		
		if(distance >= (hasPassedLaps + 1)*trackLength)
		{
			++hasPassedLaps;
			
			if(name == "playerMoto")
			{
				UIPlay.instance.showLaps();
			}
		}
	}
}
