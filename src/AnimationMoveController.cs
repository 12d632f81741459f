/*
 * Moves the object from a start local position to an end local position over a set duration, once
 * SetAnimationActive(true) has reset the time. x and y follow a plain linear path, while z follows
 * an eased path whose shape depends on the sign of gravity. When the time runs out, the animation
 * stops and the listener is told once.
 */
using UnityEngine;

public class AnimationMoveController : MonoBehaviour
{
	private bool isAnimationActive = false;					// Czy animacja jest aktywna
	private float animationDurationTime = 1.0f;				// Czas trwania animacji
	private float animationShowTime = 0.0f;					// Czas wyświetlania animacji
	private Vector3 animationStartPosition = Vector3.zero;	// Pozycja początkowa animacji
	private Vector3 animationEndPosition = Vector3.zero;	// Pozycja końcowa animacji
	private AnimationListener animationListener = null;		// Odebranie wiadomości o zakończeniu animacji
	private int gravity = 0;								// Siła grawitacji obiektu

	void Start ()
	{		
	}

	void Update ()
	{
		if (isAnimationActive)
		{
			animationShowTime += Time.deltaTime;
			UpdateAnimation();	
		}
	}

	private void UpdateAnimation ()
	{
		// Finishing does not return here, so this frame still writes a position, with the overshot
		// time capped at the end.
		if (animationShowTime >= animationDurationTime)
		{
			// The listener runs before this frame's position is written, so a listener that calls
			// SetAnimationActive(true) resets the time and this write lands at the start position.
			FinishAnimation();
		}

		float animationPercentage = Mathf.Min(animationShowTime / animationDurationTime, 1.0f);
		Vector3 animationPositionLinear = Vector3.Lerp(animationStartPosition, animationEndPosition, animationPercentage);
		// Negative gravity squares the fraction, so z starts slowly; positive gravity mirrors
		// that, so z ends slowly. At 0.5 they give 0.25 and 0.75, and zero leaves z linear.
		if (gravity < 0)
        {
			animationPercentage *= animationPercentage;
		}
		else if (gravity > 0)
        {
			animationPercentage = 1.0f - (1.0f - animationPercentage) * (1.0f - animationPercentage);
		}
		Vector3 animationPositionEased = Vector3.Lerp(animationStartPosition, animationEndPosition, animationPercentage);
		gameObject.transform.localPosition = new Vector3(animationPositionLinear.x, animationPositionLinear.y, animationPositionEased.z);
	}
	
	private void FinishAnimation()
	{
		isAnimationActive = false;
		if (animationListener != null)
		{
			animationListener.ProceedAnimationFinished();
		}
	}
	
	private void ResetAnimation()
	{
		animationShowTime = 0.0f;
	}
			
	/// <summary>
	/// Deactivating only stops updates: the object stays where it is and the listener is not
	/// called.
	/// </summary>
	public void SetAnimationActive (bool value)
	{
		isAnimationActive = value;
		if (isAnimationActive)
		{
			ResetAnimation();
		}
	}
	
	public void SetAnimationDurationTime (float value)
	{		
		animationDurationTime = value;
	}	
	
	public void SetAnimationStartPosition (Vector3 value)
	{		
		animationStartPosition = value;
	}
	
	public void SetAnimationEndPosition (Vector3 value)
	{		
		animationEndPosition = value;
	}
	
	public void SetAnimationListener (AnimationListener listener)
	{
		animationListener = listener;
	}

	public void SetAnimationShowTime (float showTime)
	{
		animationShowTime = showTime;
	}
	
	public float GetAnimationShowTime ()
	{
		return animationShowTime;
	}

	public void SetGravity (int value)
    {
		gravity = value;
    }
}
