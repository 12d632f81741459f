/*
 * Runs a touch-driven archery round. Update polls touches each frame, and a single new touch on
 * the object named ButtonAim plays the draw animation. After the draw, two lines wander randomly
 * across the target until the aiming finger lifts, which reverses the draw, or a second finger
 * hits ButtonShoot, which looses the arrow. Animation controllers call back into
 * ProceedAnimationFinished, and currentAnimation alone decides which step follows, so each step
 * sets it right after starting its animation. A shot scores by how far the lines' crossing lies
 * from the target centre, and the round ends after numberOfShots arrows or numberOfTime seconds,
 * passing the points to MenuController.
 */
using UnityEngine;

public class SportArcheryController : MonoBehaviour, AnimationListener
{

	/*
	 * menu
	 */
	public GameObject menuContainer;


	/*
	 * target container parameters
	 */
	public GameObject lineX, lineY;

	/// <summary>
	/// Width of the scoring area in local units. It is halved with integer division, so an odd size
	/// such as 401 scores like 400 around the centre.
	/// </summary>
	public int targetSize;

	/// <summary>
	/// Extra margin past the scoring radius that the lines may still wander into; shots landing out
	/// there score 0.
	/// </summary>
	public int borderSize;


	/*
	 * buttons parameters
	 */
	public Material materialButtonLeft;
	/// <summary>
	/// A disabled material is shown while its button has no effect: the right one outside the
	/// aiming phase, the left one while a shot or a return animation plays out.
	/// </summary>
	public Material materialButtonLeftDisabled;

	public Material materialButtonRight;
	public Material materialButtonRightDisabled;

	public GameObject buttonLeft;
	public GameObject buttonRight;


	/*
	 * animation parameters
	 */
	public GameObject textValueTime;
	/// <summary>
	/// Hold TextMesh components showing the remaining time, the arrows left and the points,
	/// rewritten every frame during a round.
	/// </summary>
	public GameObject textValueArrows;
	public GameObject textValuePoints;

	public GameObject archeryBow;
	public GameObject archeryArm;
	public GameObject archeryArrow;

	/// <summary>
	/// shootMarker stays at the last hit until the next draw starts or the round ends;
	/// shootResultMarker shows "+points" there and fades out.
	/// </summary>
	public GameObject shootMarker;
	public GameObject shootResultMarker;




	/*
	 * sounds parameters
	 */
	public AudioClip audioClipArcheryShot;


	/*
	 * animation settings
	 */
	private float animationAimingDuration = 1f;
	/// <summary>
	/// Length of the return animation after the aiming finger lifts; a release in mid-draw starts
	/// it part way in, as computed in ProceedAimingInterrupted.
	/// </summary>
	private float animationAimingInterruptionDuration = 0.6f;


	/*
	 * animation positions
	 */
	private Vector3 animationArrowStartPosition = new Vector3 (555f, 2f, 630f);
	
	/// <summary>
	/// The draw and its return move the arrow between the start and aiming positions; a shot flies
	/// from the aiming position to a point between the two shot positions chosen by the vertical
	/// aim.
	/// </summary>
	private Vector3 animationArrowAimingPosition = new Vector3 (475f, 2f, 625f);
	
	private Vector3 animationArrowShootedPositionTop = new Vector3 (1240f, 2f, 590f);
	
	private Vector3 animationArrowShootedPositionBottom = new Vector3 (1210f, 2f, 700f);




	/*
	 * variables
	 */
	private Vector2 moveBoundriesX;
	/// <summary>
	/// Allowed local range of each line as (min, max), fixed in Start from the line's initial
	/// position: x at 0 with targetSize 400 and borderSize 20 gives (-220, 220). Scoring subtracts
	/// min, half the size and the border to get the offset from that initial centre.
	/// </summary>
	private Vector2 moveBoundriesY;

	/// <summary>
	/// Each line lerps from its start position to its target position over its duration, timed from
	/// its start time; X and Y run independently with their own random targets.
	/// </summary>
	private Vector3 moveStartPositionX;
	private Vector3 moveStartPositionY;

	private Vector3 moveTargetPositionX;
	private Vector3 moveTargetPositionY;

	private float moveStartTimeX;
	private float moveStartTimeY;

	private float moveDurationX;
	private float moveDurationY;




	/*
	 * game settings
	 */
	private int numberOfShots = 10;

	/// <summary>
	/// Round length in seconds; 75 shows as 1:15.
	/// </summary>
	private int numberOfTime = 75;

	/// <summary>
	/// Line speed in local units per second, which sets each move's duration.
	/// </summary>
	private float moveSpeed = 200f;

	/// <summary>
	/// Seconds over which the "+points" text fades to transparent.
	/// </summary>
	private float shootResultMarkerTime = 1.5f;




	/*
	 * game variables 
	 */
	private bool shootingStarted;

	/// <summary>
	/// True only while the lines move, from the end of the draw until the shot or the release.
	/// </summary>
	private bool aimingStarted;


	/// <summary>
	/// Counts completed shots; it rises only when the last shot animation finishes.
	/// </summary>
	private int numberOfTry;

	private int numberOfPoints;


	private float shootingStartTime;

	private float shootResultMarkerTimeLeft;


	/// <summary>
	/// fingerId of the touch that began the draw, or -1 when no finger is tracked. Unity finger ids
	/// are not negative, so -1 matches no touch.
	/// </summary>
	private int aimingTouchId = -1;




	/*
	 * current animation
	 */
	private Animation currentAnimation = Animation.NONE;
	
	

	/// <summary>
	/// A normal shot runs NONE, AIMING, NONE while the lines move, SHOOTING, SHOOTING_END and back
	/// to NONE. A release during the draw or while aiming goes to AIMING_INTERRUPTED and then NONE.
	/// </summary>
	public enum Animation
	{
		AIMING,
		SHOOTING,
		SHOOTING_END,
		AIMING_INTERRUPTED,
		NONE
	}

	/*
	 * function calls
	 */

	void Start ()
	{

		// The lines stay hidden until a draw completes; their positions here are read as the
		// target centre before anything moves them.
		this.lineX.SetActive(false);
		this.lineY.SetActive(false);
		
		this.moveBoundriesX = new Vector2 (this.lineX.transform.localPosition.x - this.targetSize / 2 - this.borderSize, this.lineX.transform.localPosition.x + this.targetSize / 2 + this.borderSize);
		this.moveBoundriesY = new Vector2 (this.lineY.transform.localPosition.z - this.targetSize / 2 - this.borderSize, this.lineY.transform.localPosition.z + this.targetSize / 2 + this.borderSize);

		// No aiming is active at load, so the right button starts disabled.
		this.buttonRight.GetComponent<MeshRenderer>().material = this.materialButtonRightDisabled;

	}
	
	void Update ()
	{
		
		// Touch handling and the clock run only during a round. The fade further down runs
		// regardless, so a fade in progress completes after the round ends.
		if (this.shootingStarted)
		{
			
			this.UpdateTextValues();
			
			
			float elapsedTime = Time.time - this.shootingStartTime;
			
			// Running over numberOfTime ends the round even while a shot animation plays; that
			// animation's callback still arrives later.
			if (elapsedTime > this.numberOfTime)
			{
				
				this.EndGame();
				
			}
			

			// Aiming phase: each frame the aim finger is checked first, then a possible shot
			// touch.
			if (this.aimingStarted)
			{
				
				bool currentSingleTouchIsFinished = false;

				bool secondShootButtonIsPressed = false;
				
				
				// The aim counts as released when there are no touches or none carries the stored
				// fingerId.
				if (Input.touchCount == 0)
				{
					
					currentSingleTouchIsFinished = true;
					
				}
				else
				{
					
					bool currentSingleTouchFound = false;
					
					for (int i = 0; i < Input.touches.Length; i ++)
					{
						
						if (Input.touches[i].fingerId == aimingTouchId)
						{
							
							currentSingleTouchFound = true;
							break;
							
						}
						
					}
					
					if (!currentSingleTouchFound)
					{
						
						currentSingleTouchIsFinished = true;
						
					}
					
				}
				
				
				// A shot needs exactly two touches. Only the first touch that is not the aiming
				// finger is hit-tested, and its phase is not checked, so a finger already resting
				// on ButtonShoot fires on the first aiming frame.
				if (Input.touchCount == 2)
				{
					
					for (int i = 0; i < Input.touches.Length; i ++)
					{
						
						if (Input.touches[i].fingerId != aimingTouchId)
						{

							Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
							
							RaycastHit raycastHit;
							
							
							if (Physics.Raycast(ray, out raycastHit))
							{
								
								if (raycastHit.collider.gameObject.tag.Equals("SportButton"))
								{
									
									if (raycastHit.collider.gameObject.name.Equals("ButtonShoot"))
									{
										
										secondShootButtonIsPressed = true;
										
									}
									
								}
								
							}
							
							break;

						}
						
					}
					
				}
			
				
				// A release beats a shot in the same frame; with neither, the lines advance.
				if (currentSingleTouchIsFinished)
				{
					
					this.ProceedAimingInterrupted();
					
				}
				else if (secondShootButtonIsPressed)
				{
					
					this.ProceedShoot();
					
				}
				else
				{
					
					this.ProceedAiming();
					
				}

			}
			else
			{
				
				// During the draw the lines are not moving yet, but lifting the aim finger still
				// reverses the draw.
				if (this.currentAnimation == Animation.AIMING)
				{

					bool currentSingleTouchIsFinished = false;
					

					if (Input.touchCount == 0)
					{
						
						currentSingleTouchIsFinished = true;
						
					}
					else
					{
						
						bool currentSingleTouchFound = false;
						
						for (int i = 0; i < Input.touches.Length; i ++)
						{
							
							if (Input.touches[i].fingerId == aimingTouchId)
							{
								
								currentSingleTouchFound = true;
								break;
								
							}
							
						}
						
						if (!currentSingleTouchFound)
						{
							
							currentSingleTouchIsFinished = true;
							
						}
						
					}
					
					if (currentSingleTouchIsFinished)
					{
						
						this.ProceedAimingInterrupted();
						
					}
					
				}
				else if (this.currentAnimation == Animation.NONE && Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
				{

					// The finger is stored before the hit test; on a miss currentAnimation stays
					// NONE and the stored id is overwritten by the next touch.
					this.aimingTouchId = Input.touches[0].fingerId;

					Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
					
					RaycastHit raycastHit;
					
					
					if (Physics.Raycast(ray, out raycastHit))
					{
						
						if (raycastHit.collider.gameObject.tag.Equals("SportButton"))
						{
							
							if (raycastHit.collider.gameObject.name.Equals("ButtonAim"))
							{
								
								this.ProceedAimingStart();
								
							}
							
						}
						
					}
					
				}

			}
		
		}


		if (this.shootResultMarkerTimeLeft > 0)
		{
			
			this.UpdateShootResultMarkerTimeLeft();
			
		}

	}

	/// <summary>
	/// Resets the counters and starts the clock; currentAnimation and the texts are left alone, and
	/// UpdateTextValues rewrites the texts from the next frame.
	/// </summary>
	public void StartGame ()
	{
		
		this.aimingTouchId = -1;
		
		this.shootingStarted = true;
		this.shootingStartTime = Time.time;
		
		this.aimingStarted = false;
		
		
		this.numberOfTry = 0;
		this.numberOfPoints = 0;
		
	}

	/// <summary>
	/// Stops input handling and hands the score to MenuController. currentAnimation is left as is,
	/// so a pending animation callback still runs its step afterwards.
	/// </summary>
	private void EndGame ()
	{
		
		this.aimingTouchId = -1;
		
		this.lineX.SetActive (false);
		this.lineY.SetActive (false);
		
		this.shootingStarted = false;
		this.aimingStarted = false;


		this.menuContainer.GetComponent<MenuController>().PlaySoundSportFinished();
		this.menuContainer.GetComponent<MenuController>().OnSportFinished(this.numberOfPoints);
		
		this.shootMarker.SetActive(false);
		this.shootResultMarker.GetComponent<TextMesh>().text = string.Empty;
		
	}

	/// <summary>
	/// Shows the starting values: 0 points, numberOfShots arrows and the full time, where 75 s
	/// gives minutes 1 and seconds 15, so "1:15".
	/// </summary>
	public void ResetAnimations ()
	{
		
		this.textValuePoints.GetComponent<TextMesh>().text = "POINTS: 0";
		this.textValueArrows.GetComponent<TextMesh>().text = string.Empty + this.numberOfShots;
		
		
		float sportingTime = this.numberOfTime;
		
		int minutes = Mathf.FloorToInt(sportingTime / (60 * 1f));
		int seconds = Mathf.FloorToInt((sportingTime - 60 * minutes) / (1f));
		
		
		if (minutes < 0 || seconds < 0)
		{
			
			minutes = 0;
			seconds = 0;
			
		}
		
		
		string formatedTime = string.Empty + minutes + ":" + (seconds < 10 ? "0" + seconds : string.Empty + seconds);
		
		this.textValueTime.GetComponent<TextMesh>().text = formatedTime;
		
	}
	
	/// <summary>
	/// Clears the previous hit, then plays the draw: arm and bow frame animations of
	/// animationAimingDuration while the arrow moves from the start to the aiming position. Only
	/// the bow registers this object as listener, so its finish alone triggers the AIMING callback.
	/// </summary>
	private void ProceedAimingStart ()
	{

		this.shootMarker.SetActive(false);
		this.shootResultMarker.GetComponent<TextMesh>().text = string.Empty;
		
		
		AnimationController animationControllerArm = this.archeryArm.GetComponent<AnimationController>();
		
		animationControllerArm.SetAnimationDurationTime(this.animationAimingDuration);
		animationControllerArm.SetAnimationPlayBackward(true);
		animationControllerArm.SetAnimationRepeat(false);
		animationControllerArm.SetTextureTilesY(25);
		animationControllerArm.SetAnimationActive(true);
		animationControllerArm.SetAnimationListener(null);
		

		AnimationController animationControllerBow = this.archeryBow.GetComponent<AnimationController>();
				
		animationControllerBow.SetAnimationDurationTime(this.animationAimingDuration);
		animationControllerBow.SetAnimationPlayBackward(true);
		animationControllerBow.SetAnimationRepeat(false);
		animationControllerBow.SetTextureTilesY(25);
		animationControllerBow.SetAnimationActive(true);
		animationControllerBow.SetAnimationListener(this);
		
		
		AnimationMoveController animationMoveController = this.archeryArrow.GetComponent<AnimationMoveController>();
		
		animationMoveController.SetAnimationDurationTime(this.animationAimingDuration);
		animationMoveController.SetAnimationStartPosition(this.animationArrowStartPosition);
		animationMoveController.SetAnimationEndPosition(this.animationArrowAimingPosition);
		animationMoveController.SetAnimationActive(true);
		animationMoveController.SetAnimationListener(null);
		
		
		this.currentAnimation = Animation.AIMING;
		
	}

	/// <summary>
	/// Runs when the draw ends. It enables the right button, places both lines at random spots
	/// within their bounds and starts their first moves. Setting NONE here hands control to
	/// Update's aiming branch through aimingStarted.
	/// </summary>
	private void ProceedAimingStartAnimationFinished ()
	{

		this.buttonRight.GetComponent<MeshRenderer>().material = this.materialButtonRight;
		
		this.aimingStarted = true;
		
		
		this.lineX.transform.localPosition = this.GeneratePositionForLineX();
		this.lineY.transform.localPosition = this.GeneratePositionForLineY();
		
		this.lineX.SetActive (true);
		this.lineY.SetActive (true);
		
		
		this.StartMoveLineX();
		this.StartMoveLineY();
		
		
		this.currentAnimation = Animation.NONE;
		
	}

	/// <summary>
	/// Plays the draw in reverse from wherever it stands and leaves the aiming phase at once. The
	/// bow is again the only listener, so its finish leads to
	/// ProceedAimingInterruptedAnimationFinished.
	/// </summary>
	private void ProceedAimingInterrupted ()
	{

		/*
		 * animation - aiming start (backward)
		 */
		float animationAimingBackwardShowTime = 0f;	//animations are completely revert
		
		AnimationController animationControllerArm = this.archeryArm.GetComponent<AnimationController>();
		AnimationController animationControllerBow = this.archeryBow.GetComponent<AnimationController>();
		AnimationMoveController animationMoveController = this.archeryArrow.GetComponent<AnimationMoveController>();
		

		// On a release in mid-draw the return starts part way in. With 0.25 s of the 1 s draw
		// shown, 0.75 × 0.6 = 0.45 is passed as the show time of the 0.6 s return. After a
		// completed draw the state is NONE and the value stays 0.
		if (this.currentAnimation == Animation.AIMING)
		{
			
			float percentOfTimeShown = animationControllerArm.GetAnimationShowTime() / this.animationAimingDuration;
			
			animationAimingBackwardShowTime = (1f - percentOfTimeShown) * this.animationAimingInterruptionDuration;
			
		}
		
		
		animationControllerArm.SetAnimationDurationTime(this.animationAimingInterruptionDuration);
		animationControllerArm.SetAnimationPlayBackward(false);
		animationControllerArm.SetAnimationRepeat(false);
		animationControllerArm.SetTextureTilesY(25);
		animationControllerArm.SetAnimationActive(true);
		animationControllerArm.SetAnimationListener(null);
		animationControllerArm.SetAnimationShowTime(animationAimingBackwardShowTime);
		
		
		animationControllerBow.SetAnimationDurationTime(this.animationAimingInterruptionDuration);
		animationControllerBow.SetAnimationPlayBackward(false);
		animationControllerBow.SetAnimationRepeat(false);
		animationControllerBow.SetTextureTilesY(25);
		animationControllerBow.SetAnimationActive(true);
		animationControllerBow.SetAnimationListener(this);
		animationControllerBow.SetAnimationShowTime(animationAimingBackwardShowTime);
		
		
		animationMoveController.SetAnimationDurationTime(this.animationAimingInterruptionDuration);
		animationMoveController.SetAnimationStartPosition(this.animationArrowAimingPosition);
		animationMoveController.SetAnimationEndPosition(this.animationArrowStartPosition);
		animationMoveController.SetAnimationActive(true);
		animationMoveController.SetAnimationListener(null);
		animationMoveController.SetAnimationShowTime(animationAimingBackwardShowTime);
		

		this.currentAnimation = Animation.AIMING_INTERRUPTED;
		
		
		// The aim finger is forgotten and both buttons show disabled until the return animation
		// reports back.
		this.aimingTouchId = -1;
		
		this.buttonLeft.GetComponent<MeshRenderer>().material = this.materialButtonLeftDisabled;
		this.buttonRight.GetComponent<MeshRenderer>().material = this.materialButtonRightDisabled;
		
		this.aimingStarted = false;
		
		this.lineX.SetActive (false);
		this.lineY.SetActive (false);

	}

	/// <summary>
	/// Re-enables the left button once the return animation has finished; NONE lets Update accept a
	/// new draw.
	/// </summary>
	private void ProceedAimingInterruptedAnimationFinished ()
	{

		this.buttonLeft.GetComponent<MeshRenderer>().material = this.materialButtonLeft;
		
		
		this.currentAnimation = Animation.NONE;
	
	}

	private void ProceedAiming ()
	{

		float elapsedTimeX, elapsedTimeY;
		
		
		// Progress is a 0..1 ratio. At or past 1 the line snaps to its target and picks a new one:
		// 0.6 s into a 0.5 s move gives 1.2 and a restart.
		elapsedTimeX = (Time.time - this.moveStartTimeX) / this.moveDurationX;
		
		if (elapsedTimeX >= 1)
		{
			
			this.RestartMoveLineX();
			
		}
		else
		{
			
			this.lineX.transform.localPosition = Vector3.Lerp(this.moveStartPositionX, this.moveTargetPositionX, elapsedTimeX);
			
		}
		
		
		elapsedTimeY = (Time.time - this.moveStartTimeY) / this.moveDurationY;
		
		if (elapsedTimeY >= 1)
		{
			
			this.RestartMoveLineY();
			
		}
		else
		{
			
			this.lineY.transform.localPosition = Vector3.Lerp(this.moveStartPositionY, this.moveTargetPositionY, elapsedTimeY);
			
		}

	}

	private void ProceedShoot ()
	{
		
		// The shot sound plays only when the sound setting is on.
		if (PlayerPrefsManager.GetSettingsSounds())
		{
			
			AudioSource audio = this.gameObject.GetComponent<AudioSource>();
			
			
			audio.clip = this.audioClipArcheryShot;
			audio.time = 0.2f;
			audio.Play();
			
		}

		/*
		 * animation - shooting 1
		 */
		AnimationController animationController = this.archeryBow.GetComponent<AnimationController>();
		
		// The bow snaps forward in 0.035 s while the arrow flies for 0.3 s, so the bow's callback
		// reaches ProceedShootFinished before the arrow's flight ends.
		animationController.SetAnimationDurationTime(0.035f);
		animationController.SetAnimationPlayBackward(false);
		animationController.SetAnimationRepeat(false);
		animationController.SetTextureTilesY(25);
		animationController.SetAnimationActive(true);
		animationController.SetAnimationListener(this);
		
		
		Vector3 arrowEndPosition = this.AnimationCalculateArrowShootedPosition();
		
		
		AnimationMoveController animationMoveController = this.archeryArrow.GetComponent<AnimationMoveController>();
		
		animationMoveController.SetAnimationDurationTime(0.3f);
		animationMoveController.SetAnimationStartPosition(this.animationArrowAimingPosition);
		animationMoveController.SetAnimationEndPosition(arrowEndPosition);
		animationMoveController.SetAnimationActive(true);
		animationMoveController.SetAnimationListener(null);
		

		this.currentAnimation = Animation.SHOOTING;
		

		// From here the line positions stay frozen, because ProceedAiming no longer runs.
		// GetShootPoints therefore reads the same aim in ProceedShootFinished and
		// ProceedShootAnimationFinished.
		this.aimingTouchId = -1;
		
		this.buttonLeft.GetComponent<MeshRenderer>().material = this.materialButtonLeftDisabled;
		this.buttonRight.GetComponent<MeshRenderer>().material = this.materialButtonRightDisabled;
		
		this.aimingStarted = false;
		
		this.lineX.SetActive (false);
		this.lineY.SetActive (false);

	}
	
	/// <summary>
	/// Maps the vertical aim to the arrow's end point. With targetSize 400, an offset of -200 gives
	/// 0 (top position), 0 gives 0.5 (midway) and 200 gives 1 (bottom). Border offsets fall outside
	/// 0..1, and Vector3.Lerp clamps them to the nearest end.
	/// </summary>
	private Vector3 AnimationCalculateArrowShootedPosition ()
	{

		float shootedAreaPercent = this.lineY.transform.localPosition.z;
		
		shootedAreaPercent = shootedAreaPercent - this.moveBoundriesY.x - this.targetSize / 2 - this.borderSize;
		
		shootedAreaPercent = ((shootedAreaPercent / (this.targetSize / 2)) + 1) / 2;
		
		
		return Vector3.Lerp(this.animationArrowShootedPositionTop, this.animationArrowShootedPositionBottom, shootedAreaPercent);
		
	}


	/// <summary>
	/// Second shot stage: the arm animation now carries the listener. The hit marker and the
	/// "+points" text are placed at the crossing of lineX's x and lineY's z, both keeping
	/// shootMarker's height.
	/// </summary>
	private void ProceedShootFinished ()
	{

		/*
		 * animation - shooting 2
		 */
		AnimationController animationController = this.archeryArm.GetComponent<AnimationController>();

		animationController.SetAnimationDurationTime(0.6f);
		animationController.SetAnimationPlayBackward(false);
		animationController.SetAnimationRepeat(false);
		animationController.SetTextureTilesY(25);
		animationController.SetAnimationActive(true);
		animationController.SetAnimationListener(this);


		this.currentAnimation = Animation.SHOOTING_END;

		
		float shootResultMarkerLocalPositionX = this.lineX.transform.localPosition.x;
		float shootResultMarkerLocalPositionZ = this.lineY.transform.localPosition.z;
		
		this.shootResultMarker.transform.localPosition = new Vector3 (shootResultMarkerLocalPositionX, this.shootMarker.transform.localPosition.y, shootResultMarkerLocalPositionZ);
		this.shootResultMarker.GetComponent<TextMesh>().text = "+" + this.GetShootPoints();
		
		// Restarting the countdown makes Update fade this text over shootResultMarkerTime.
		this.shootResultMarkerTimeLeft = this.shootResultMarkerTime;

		
		this.shootMarker.transform.localPosition = new Vector3 (shootResultMarkerLocalPositionX, this.shootMarker.transform.localPosition.y, shootResultMarkerLocalPositionZ);
		this.shootMarker.SetActive(true);

	}

	/// <summary>
	/// Final shot stage: the arrow jumps back to its start position and the shot's points are
	/// added.
	/// </summary>
	private void ProceedShootAnimationFinished ()
	{

		this.buttonLeft.GetComponent<MeshRenderer>().material = this.materialButtonLeft;
		
		
		this.currentAnimation = Animation.NONE;
		
		this.archeryArrow.transform.localPosition = this.animationArrowStartPosition;

		
		this.numberOfPoints += this.GetShootPoints();
		
		
		// The try counter is raised before the compare, so the round ends on the tenth completed
		// arrow, unless time has already ended it.
		this.numberOfTry ++;
		
		if (this.numberOfTry == this.numberOfShots && this.shootingStarted)
		{
			
			this.EndGame();
			
		}


	}

	private Vector3 GeneratePositionForLineX ()
	{

		// Random.value includes both 0 and 1, so either bound can be reached; only x changes, and
		// the other coordinates are copied from the line.
		float positionX = Random.value * (this.moveBoundriesX.y - this.moveBoundriesX.x) + this.moveBoundriesX.x;


		return new Vector3 (positionX, this.lineX.transform.localPosition.y, this.lineX.transform.localPosition.z);

	}

	private Vector3 GeneratePositionForLineY ()
	{

		float positionZ = Random.value * (this.moveBoundriesY.y - this.moveBoundriesY.x) + this.moveBoundriesY.x;


		return new Vector3 (this.lineY.transform.localPosition.x, this.lineY.transform.localPosition.y, positionZ);

	}

	private void StartMoveLineX ()
	{
		
		this.moveTargetPositionX = this.GeneratePositionForLineX();
		this.moveStartPositionX = this.lineX.transform.localPosition;

		this.moveStartTimeX = Time.time;		
		// Duration is distance over speed: a 100-unit move at 200 takes 0.5 s. A zero-length move
		// gives a zero duration, so once any time has passed the ratio in ProceedAiming is
		// infinite and the line restarts.
		this.moveDurationX = Mathf.Abs((this.moveTargetPositionX.x - this.lineX.transform.localPosition.x) / this.moveSpeed);

	}

	private void StartMoveLineY ()
	{
		
		this.moveTargetPositionY = this.GeneratePositionForLineY();
		this.moveStartPositionY = this.lineY.transform.localPosition;

		this.moveStartTimeY = Time.time;		
		this.moveDurationY = Mathf.Abs((this.moveTargetPositionY.z - this.lineY.transform.localPosition.z) / this.moveSpeed);

	}

	private void RestartMoveLineX ()
	{

		// Snapping to the exact target first makes the next move start where the last one was
		// meant to end, not at the last lerped frame.
		this.lineX.transform.localPosition = this.moveTargetPositionX;
		this.StartMoveLineX();

	}

	private void RestartMoveLineY ()
	{

		this.lineY.transform.localPosition = this.moveTargetPositionY;
		this.StartMoveLineY();

	}

	private int GetShootPoints ()
	{

		float shootPositionX = this.lineX.transform.localPosition.x;
		float shootPositionZ = this.lineY.transform.localPosition.z;
		
		// Offsets from the initial centre: with bounds (-220, 220), targetSize 400 and border 20,
		// a line at 30 gives 30 - (-220) - 200 - 20 = 30.
		shootPositionX = shootPositionX - this.moveBoundriesX.x - this.targetSize / 2 - this.borderSize;
		shootPositionZ = shootPositionZ - this.moveBoundriesY.x - this.targetSize / 2 - this.borderSize;

		float shootDistance = Mathf.Sqrt((shootPositionX * shootPositionX) + (shootPositionZ * shootPositionZ));
		// Ring width uses integer division: 400 gives 20, while 150 gives 75 / 10 = 7, so the ten
		// rings then reach only 70 units out.
		float shootPointSize = this.targetSize / 2 / 10;

		// Rings are checked from the centre outwards. With ring width 20, offsets (30, 40) give
		// distance 50, which first fits under 60, so the shot scores 8; anything past ten widths
		// scores 0.
		if (shootDistance <= shootPointSize)
		{

			return 10;

		}

		if (shootDistance <= shootPointSize * 2)
		{
			
			return 9;
			
		}

		if (shootDistance <= shootPointSize * 3)
		{
			
			return 8;
			
		}

		if (shootDistance <= shootPointSize * 4)
		{
			
			return 7;
			
		}

		if (shootDistance <= shootPointSize * 5)
		{
			
			return 6;
			
		}

		if (shootDistance <= shootPointSize * 6)
		{
			
			return 5;
			
		}

		if (shootDistance <= shootPointSize * 7)
		{
			
			return 4;
			
		}

		if (shootDistance <= shootPointSize * 8)
		{
			
			return 3;
			
		}

		if (shootDistance <= shootPointSize * 9)
		{
			
			return 2;
			
		}

		if (shootDistance <= shootPointSize * 10)
		{
			
			return 1;
			
		}


		return 0;

	}

	private void UpdateTextValues ()
	{

		this.textValuePoints.GetComponent<TextMesh>().text = "POINTS: " + this.numberOfPoints;
		this.textValueArrows.GetComponent<TextMesh>().text = string.Empty + (this.numberOfShots - this.numberOfTry);
		
		
		// Time left on the clock: 65.4 s gives minutes 1 and seconds 5, shown as "1:05". Once time
		// runs out, -0.2 s floors to minutes -1, which the check below turns into "0:00".
		float elapsedTime = this.numberOfTime - (Time.time - this.shootingStartTime);
		
		int minutes = Mathf.FloorToInt(elapsedTime / (60 * 1f));
		int seconds = Mathf.FloorToInt((elapsedTime - 60 * minutes) / (1f));
		
		
		if (minutes < 0 || seconds < 0)
		{
			
			minutes = 0;
			seconds = 0;
			
		}
		
		
		string formatedTime = string.Empty + minutes + ":" + (seconds < 10 ? "0" + seconds : string.Empty + seconds);
		
		this.textValueTime.GetComponent<TextMesh>().text = formatedTime;

	}

	private void UpdateShootResultMarkerTimeLeft ()
	{

		this.shootResultMarkerTimeLeft -= Time.deltaTime;

		if (this.shootResultMarkerTimeLeft < 0)
		{
			
			this.shootResultMarkerTimeLeft = 0;
			
		}

		// Alpha follows the share of time left: 0.75 s into a 1.5 s fade gives 0.5. The text also
		// drifts 100 units per second toward lower z.
		float alpha = this.shootResultMarkerTimeLeft / this.shootResultMarkerTime;

		this.shootResultMarker.GetComponent<TextMesh>().color = new Color (1f, 1f, 1f, alpha);
		this.shootResultMarker.transform.localPosition = new Vector3 (this.shootResultMarker.transform.localPosition.x, this.shootResultMarker.transform.localPosition.y, this.shootResultMarker.transform.localPosition.z - Time.deltaTime * 100);

	}

	/// <summary>
	/// Callback from the animation controllers: it runs the step that follows the animation named
	/// by currentAnimation, and does nothing when that is NONE.
	/// </summary>
	public void ProceedAnimationFinished ()
	{

		if (this.currentAnimation == Animation.AIMING)
		{

			this.ProceedAimingStartAnimationFinished();

		}
		else if (this.currentAnimation == Animation.AIMING_INTERRUPTED)
		{

			this.ProceedAimingInterruptedAnimationFinished();

		}
		else if (this.currentAnimation == Animation.SHOOTING)
		{
			
			this.ProceedShootFinished();
			
		}
		else if (this.currentAnimation == Animation.SHOOTING_END)
		{

			this.ProceedShootAnimationFinished();

		}

	}

}
