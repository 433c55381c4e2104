using UnityEngine;

/// <summary>
/// Tutorial hints: accelerate (step 3) at the start, brake (step 7) once when asked; the button
/// the hint points at passes its step.
/// </summary>
public class TurtorialManager : MonoBehaviour
{
	public static TurtorialManager instance;
	
	public GameObject hintAddSpeed;
	public GameObject hintBrake;
	
	private GameObject currentHint;
	private int currentStep;
	
	private bool hasHintBrake = false;
	
	private void Awake()
	{
		instance = this;
		
		hintAddSpeed.SetActiveRecursively(false);
		hintBrake.SetActiveRecursively(false);
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	private void Start()
	{
		if(!GameData.hasPassTutorial[3])
		{
			showHint(3, hintAddSpeed);
		}
	}
	
	public void onHintBrake()
	{
		if(hasHintBrake)
			return;
		
		hasHintBrake = true;
		
		showHint(7, hintBrake);
	}
	
	private void showHint(int step, GameObject hint)
	{
		currentStep = step;
		currentHint = hint;
		
		hint.SetActiveRecursively(true);
	}
	
	public void onButtonClick()
	{
		if(currentHint == null)
			return;
		
		GameData.hasPassTutorial[currentStep] = true;
		
		currentHint.SetActiveRecursively(false);
		currentHint = null;
	}
}
