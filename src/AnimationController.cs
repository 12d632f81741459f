/*
 * Plays a sprite-sheet animation by moving the material's texture offset from tile to tile over a
 * set duration. Callers set the tiles, frame range, duration, direction and repeat, then call
 * SetAnimationActive(true), which resets the time and computes the tile size. Update then advances
 * the time each frame and maps it to a frame index. When the time runs out, the last frame is
 * pinned and the listener is told; with repeat on, playback restarts from zero.
 */
using UnityEngine;


public class AnimationController : MonoBehaviour
{
	private bool isAnimationActive = false;				// Czy animacja jest aktywna
	private bool isAnimationRepeat = false;				// Czy animacja ma się powtarzać
	private bool isAnimationPlayBackward = false;		// Czy animacja ma być odtwarzana normalnie czy wstecz
	private float animationDurationTime = 1.0f;			// Czas trwania animacji
	private float animationShowTime = 0.0f;				// Czas wyświetlania animacji
	private Renderer textureRenderer;					// Renderer obrazu
	private AnimationListener animationListener = null;	// Odebranie wiadomości o zakończeniu animacji
	private int animationFrameIndex = -1;				// Indeks renderowanej ramki animacji
	private int textureTilesX = 1;						// Ilość kolumn w teksturze animacji
	private int textureTilesY = 25;						// Ilość wierszy w teksturze animacji
	private Vector2 textureTileSize = Vector2.zero;		// Wielkość jednej renderowanej ramki animacji
	private int animationStartFrame = 0;				// Ramka startowa animacji
	private int animationEndFrame = 24;					// Ramka końcowa animacji

	void Start ()
	{
		textureRenderer = gameObject.GetComponent<Renderer>();		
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
		bool isAnimationFinished = false;

		// Maps elapsed time linearly onto the frame range; e.g. with duration 1.0, show time 0.25,
		// start 0 and end 24, this gives round(0.25 * 24) + 0 = 6.
		animationFrameIndex = Mathf.RoundToInt(animationShowTime / animationDurationTime * (animationEndFrame - animationStartFrame)) + animationStartFrame;
		if (isAnimationPlayBackward)
		{
			// Mirrors the index within the start-end range for backward play, so the example becomes
			// 24 + 0 - 6 = 18.
			animationFrameIndex = (animationEndFrame + animationStartFrame - animationFrameIndex);
		}
		// Also ends on an index outside the sheet or the frame range, which keeps the tile lookup
		// below within bounds.
		if ((animationShowTime >= animationDurationTime) || (animationFrameIndex >= textureTilesY * textureTilesX) || (animationFrameIndex < 0) || (animationFrameIndex > animationEndFrame) || (animationFrameIndex < animationStartFrame))
		{
			if (isAnimationPlayBackward)
			{
				animationFrameIndex = animationStartFrame;
			}
			else
			{
				animationFrameIndex = animationEndFrame;
			}
			isAnimationFinished = true;
		}
		// The column comes from the remainder after dividing by textureTilesY and the row from the
		// quotient; with 25 tiles and frame 6, that is column 6, row 0, giving an x offset of 6 *
		// 0.04 = 0.24.
		int animationIndexX = (animationFrameIndex % textureTilesY);
		int animationIndexY = (animationFrameIndex / textureTilesY);
		Vector2 animationOffset = new Vector2(animationIndexX * textureTileSize.x, 1.0f - textureTileSize.y - animationIndexY * textureTileSize.y);
		textureRenderer.material.SetTextureOffset("_MainTex", animationOffset);
		textureRenderer.material.SetTextureScale("_MainTex", textureTileSize);

		if (isAnimationFinished)
		{
			FinishAnimation();
		}
	}
	
	private void ResetAnimation()
	{
		animationShowTime = 0.0f;
		animationFrameIndex = -1;
		// Tile size is computed only here, so it stays zero until the first activation, and tile
		// counts set afterwards take effect only on the next reset.
		textureTileSize = new Vector2(1.0f / textureTilesY, 1.0f / textureTilesX);
	}
	
	private void FinishAnimation()
	{		
		// With repeat on, the animation stays active and restarts at time zero, and the listener
		// is still called at the end of every cycle.
		if (isAnimationRepeat)
		{
			ResetAnimation();			
		}
		else
		{
			isAnimationActive = false;
		}	
		if (animationListener != null)
		{
			animationListener.ProceedAnimationFinished();
		}
	}
	
	public void SetAnimationActive (bool value)
	{
		isAnimationActive = value;
		if (isAnimationActive)
		{
			ResetAnimation();
		}
	}
	
	public void SetAnimationPlayBackward (bool value)
	{
		isAnimationPlayBackward = value;
	}
	
	public void SetAnimationDurationTime (float value)
	{		
		animationDurationTime = value;
	}
	
	public void SetAnimationRepeat (bool value)
	{		
		isAnimationRepeat = value;
	}		
		
	public void SetTextureTilesX (int value)
	{
		textureTilesX = value;
	}
	
	public void SetTextureTilesY (int value)
	{
		textureTilesY = value;
	}
	
	public void SetAnimationStartFrame (int value)
	{
		animationStartFrame = value;
	}
	
	public void SetAnimationEndFrame (int value)
	{
		animationEndFrame = value;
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
	
	public bool GetAnimationPlayBackward ()
	{
		return isAnimationPlayBackward;
	}
}
