/*
 * Spins the object at a steady rate from a start rotation while it is active in infinite mode,
 * turning by the direction vector in degrees once per duration. Finite mode only counts time up to
 * the duration and then finishes, without writing a rotation. Finishing, whether by time or by
 * SetAnimationActive(false), tells the listener and switches the infinite flag off.
 */
using UnityEngine;


public class AnimationRotationController : MonoBehaviour
{
	private bool isAnimationActive = false;							// Czy animacja jest aktywna
	private float animationDurationTime = 1.0f;						// Czas trwania animacji
	private float animationShowTime = 0.0f;							// Czas wyświetlania animacji
	private Quaternion animationStartRotation = Quaternion.identity;// Obrót początkowy animacji
	private Vector3 animationDirection = Vector3.zero;				// Kierunek animacji
	private bool isAnimationInfinite = true;						// Czy animacja jest nieskończona
	private AnimationListener animationListener = null;				// Odebranie wiadomości o zakończeniu animacji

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
		if (!isAnimationInfinite && (animationShowTime >= animationDurationTime))
		{
			FinishAnimation();
		}

		if (isAnimationInfinite)
		{
			// The angle grows without limit; e.g. direction (0, 360, 0), duration 2 and show time
			// 0.5 give a 90 degree turn about y, applied after the start rotation.
			Vector3 animationRotation = animationDirection * (animationShowTime / animationDurationTime);
			gameObject.transform.localRotation = animationStartRotation * Quaternion.Euler(animationRotation);
		}
		else
		{
			Debug.Log("NOT SUPPORTED!!!");
		}
	}
	
	private void FinishAnimation()
	{
		if (animationListener != null)
		{
			animationListener.ProceedAnimationFinished();
		}		
		isAnimationActive = false;
		// Because the infinite flag is cleared here, a later run needs
		// SetIsAnimationInfinite(true) again before it rotates.
		isAnimationInfinite = false;
	}
	
	private void ResetAnimation()
	{
		animationShowTime = 0.0f;
	}
			
	public void SetAnimationActive (bool value)
	{
		isAnimationActive = value;
		if (isAnimationActive)
		{
			ResetAnimation();
		}
		else
        {
			// Deactivating always notifies the listener, even when the animation was not running.
			FinishAnimation();
        }
	}
	
	public void SetAnimationDurationTime (float value)
	{		
		animationDurationTime = value;
	}	
	
	public void SetAnimationDirection (Vector3 value)
	{		
		animationDirection = value;		
	}
			
	public void SetAnimationStartRotation (Quaternion value)
	{		
		animationStartRotation = value;
	}	
	
	public void SetIsAnimationInfinite (bool value)
	{		
		isAnimationInfinite = value;		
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
}
