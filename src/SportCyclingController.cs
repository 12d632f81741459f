/*
 * Runs a timed 500 m cycling event scored by elapsed time. Each button row pairs a left and a
 * right button with one lit, and touches not moving down the screen flip lit rows they cover;
 * every flip adds a small distance bonus. Update reads touches, treats any flip during the
 * two-second countdown as a false start, and starts the rider animation on the first flip after
 * it. CalculateCycledDistance adds a constant speed plus the draining bonus each frame and ends at
 * 500 m. UpdateTextValues redraws texts, road and wheels from the covered distance.
 */
using UnityEngine;

/// <summary>
/// Class that controls sport "Cycling": 
/// if player click on button with number two times, it means he did to times and will got result after 500 meters.
/// </summary>
public class SportCyclingController : MonoBehaviour, AnimationListener {

	public GameObject menuContainer;

	public GameObject[] buttonsLeft;
	public GameObject[] buttonsRight;
	public Material materialButton;
	public Material materialButtonDisabled;
	public Material materialCyclingAnimation;

	public GameObject textValueCounting;
	public GameObject textValueTime;
	public GameObject textTextDistance;
	public GameObject textValueDistance;

	public GameObject playerAnimation;
	public GameObject roadAnimation;
	public GameObject wheelRearAnimation;
	public GameObject wheelFrontAnimation;
	
	public AudioClip audioClipStartShot;

	public GameObject debugTextObject;

	private bool sportStarted;
	private bool cyclingStarted;

	private float resultTime;

	private float countingStartTime;

	/// <summary>
	/// Race length in metres. The road, remaining-distance text and wheel angles all scale from
	/// coveredDistance against it.
	/// </summary>
	private float cyclingDistance = 500f;

	/// <summary>
	/// Bonus metres still to be added. Each row flip puts in distancePerClick, and
	/// CalculateCycledDistance moves a share of it into coveredDistance every frame.
	/// </summary>
	private float distanceByClicks;
	private float countingDuration = 2f;
	private float distancePerSecond = 7f;
	private float distancePerClick = 0.2f;
	/// <summary>
	/// Distance accrues only while this is above zero, so the rider stays put until the first flip
	/// after the start.
	/// </summary>
	private int numberOfClicks;
	private float coveredDistance;

	/// <summary>
	/// One entry per row, pairing buttonsLeft[i] and buttonsRight[i]: false means the left button
	/// is lit, true the right. Its 13 entries set the row count, so both button arrays need at
	/// least 13 elements.
	/// </summary>
	private bool[] sideSwither = new bool[] {false, false, false, false, false, false, false, false, false, false, false, false, false};

	/// <summary>
	/// Makes sure Update starts the rider animation only once per run.
	/// </summary>
	private bool animationCyclingPlayed;

	private bool soundStartPlayed;

	/// <summary>
	/// Road start position. The road slides left 100 units per metre (50000 over 500 m).
	/// </summary>
	private Vector3 animationRoadStartPosition = new Vector3(800f, 2f, 500f);
	private Vector3 animationWheelStartRotation = new Vector3(0f, 0f, 180);
	private float animationRoadLength = 50000f;

	/// <summary />
	void Start () {
	}
	
	/// <summary />
	void Update () {
		if(sportStarted) {
			UpdateTextValues();

			bool fingerMoveProceeded = false;
			if (Input.touchCount > 0) {
				for (int i = 0; i < Input.touches.Length; i++) {
					Touch theTouch = Input.GetTouch (i);
					if (theTouch.deltaPosition.y < 0) {
						// If we want only to in the direction of the road.
						continue;
					}
					Ray ray = Camera.main.ScreenPointToRay (theTouch.position);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit)) {
						if(hit.collider.gameObject.tag.Equals("SportButton")) {
							bool screenPositionSwitcher = false;
							// A sport button whose name matches neither prefix is treated as left.
							if(hit.collider.gameObject.name.StartsWith("ButtonLeft")) {
								screenPositionSwitcher = false;
							} else if(hit.collider.gameObject.name.StartsWith("ButtonRight")) {
								screenPositionSwitcher = true;
							}
							// The swipe span is the touch's y delta scaled by the frame time over
							// the touch time, used as an extent below the finger; a touch with no
							// time of its own has not moved. Any touch that flips a row counts.
							fingerMoveProceeded = ProceedFingerMove(theTouch.position, theTouch.deltaTime > 0f ? Mathf.Abs((theTouch.deltaPosition.y * Time.deltaTime) / theTouch.deltaTime) : 0f, theTouch.radius, screenPositionSwitcher) || fingerMoveProceeded;
						}
					}
				}
			}
			// After the countdown, the first flip starts the rider animation. During the countdown
			// any flip is a false start. The fault check runs before cyclingStarted is set, so a
			// flip on the frame the countdown ends still counts as a fault.
			if(cyclingStarted) {
				if(animationCyclingPlayed == false) {
					if(fingerMoveProceeded) {
						ProceedAnimationFinished();
						animationCyclingPlayed = true;
					}
				}
			} else {
				if(fingerMoveProceeded) {
					ProceedFaultStart();
				}
				if((Time.time - countingStartTime) >= countingDuration) {
					cyclingStarted = true;
				}
			}
			// This runs every frame, the countdown included, but nothing moves while
			// numberOfClicks is zero.
			CalculateCycledDistance();
		}
	}



	/// <summary>
	/// Used to start game: buttons select.
	/// </summary>
	public void StartGame() {
		sportStarted = true;
		cyclingStarted = false;
		resultTime = 0f;
		numberOfClicks = 0;
		coveredDistance = 0f;
		distanceByClicks = 0f;
		countingStartTime = Time.time;
		animationCyclingPlayed = false;
		soundStartPlayed = false;
		// Puts every row back to left-lit, indexing both button arrays by the row count.
		for (int i = 0; i < sideSwither.Length; i++) {
			sideSwither[i] = false;
			if (sideSwither[i] == false) {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButton;
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
			} else {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButton;
			}
		}
	}

	private void EndGame() {
		// Stops the rider loop and clears sportStarted so Update goes idle. The elapsed time is
		// reported as the result.
		AnimationController cntrl = playerAnimation.GetComponent<AnimationController>();
		cntrl.SetAnimationActive(false);
		sportStarted = false;
		menuContainer.GetComponent<MenuController>().PlaySoundSportFinished();
		menuContainer.GetComponent<MenuController>().OnSportFinished(resultTime);
	}

	/// <summary>
	/// Restores texts, road, wheels and rows to their starting look. Counters are cleared only by
	/// StartGame.
	/// </summary>
	public void ResetAnimations() {
		textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
		textValueTime.GetComponent<TextMesh>().text = string.Empty;
		textValueDistance.GetComponent<TextMesh>().text = string.Empty + cyclingDistance.ToString("F1") + "m";
		playerAnimation.GetComponent<MeshRenderer>().material = materialCyclingAnimation;
		roadAnimation.transform.localPosition = animationRoadStartPosition;
		wheelRearAnimation.transform.localRotation = Quaternion.Euler(animationWheelStartRotation);
		wheelFrontAnimation.transform.localRotation = Quaternion.Euler(animationWheelStartRotation);
		for (int i = 0; i < sideSwither.Length; i++) {
			sideSwither[i] = false;
			if (sideSwither[i] == false) {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButton;
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
			} else {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButton;
			}
		}
	}

	private bool ProceedFingerMove(Vector2 currentScreenPosition, float positionDelta, float positionRadius, bool screenPositionSwitcher) {
		bool result = false;
		GameObject[] foundPositions;
		if(screenPositionSwitcher == false) {
			foundPositions = buttonsLeft;
		} else {
			foundPositions = buttonsRight;
		}
		// The touch covers screen y from position plus radius down to position minus span minus
		// radius, converted to world y. Example: y 400, radius 20 and span 30 cover screen 350 to
		// 420.
		float currentOnWorldMaxY = Camera.main.ScreenToWorldPoint(new Vector2(currentScreenPosition.x, (currentScreenPosition.y + positionRadius))).y;
		float currentOnWorldMinY = Camera.main.ScreenToWorldPoint(new Vector2(currentScreenPosition.x, (currentScreenPosition.y - positionDelta - positionRadius))).y;
		int fromButton = -1;
		int toButton = -1;
		for (int i = 0; i < foundPositions.Length; i++) {
			// Only rows currently lit on the touched side can match.
			if(screenPositionSwitcher != sideSwither[i]) {
				continue;
			}
			GameObject buttonPosition = foundPositions[i];
			// A button's half-height is taken as five times its z scale around its world y.
			float buttonMinY = buttonPosition.transform.position.y - (buttonPosition.transform.localScale.z * 5f);
			float buttonMaxY = buttonPosition.transform.position.y + (buttonPosition.transform.localScale.z * 5f);
			// Records the first and last matching rows by index.
			if(buttonMaxY >= currentOnWorldMinY && buttonMinY <= currentOnWorldMaxY) {
				if(fromButton == -1) {
					fromButton = i;
				}
				toButton = i;
			}
		}
		// Flips every row from the first match to the last, including rows between them whichever
		// side they were lit on. With no match, fromButton stays -1 and the i >= 0 test skips the
		// loop, so the method returns false.
		for (int i = fromButton; i <= toButton && i >= 0; i++) {
			ProceedButtonHit(i, sideSwither[i]);
			result = true;
		}
		return result;
	}

	private void ProceedButtonHit(int buttonNumber, bool currentSideSwitcher) {
		// Each flip counts as a click and adds 0.2 m of bonus.
		numberOfClicks++;
		distanceByClicks += distancePerClick;
		// Toggles the row and repaints it so the other side's button is lit next.
		sideSwither[buttonNumber] = !currentSideSwitcher;
		if(sideSwither[buttonNumber] == false) {
			buttonsLeft[buttonNumber].GetComponent<MeshRenderer>().material = materialButton;
			buttonsRight[buttonNumber].GetComponent<MeshRenderer>().material = materialButtonDisabled;
		} else {
			buttonsLeft[buttonNumber].GetComponent<MeshRenderer>().material = materialButtonDisabled;
			buttonsRight[buttonNumber].GetComponent<MeshRenderer>().material = materialButton;
		}
	}

	private void ProceedFaultStart() {
		// On a false start, all clicks and bonus are dropped and the rows go back to left-lit. The
		// countdown keeps running.
		numberOfClicks = 0;
		distanceByClicks = 0;
		for (int i = 0; i < sideSwither.Length; i++) {
			sideSwither[i] = false;
			if (sideSwither[i] == false) {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButton;
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
			} else {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButton;
			}
		}
	}

	/// <summary>
	/// Calculates the distance which is cycled.
	/// </summary>
	private void CalculateCycledDistance() {
		if(cyclingStarted) {
			// The result is the elapsed race time, counted from the end of the countdown.
			resultTime = Time.time - (countingStartTime + countingDuration);
		}
		if(numberOfClicks > 0) {
			if(distanceByClicks > 0.01) {
				// Moves deltaTime times the remaining bonus, so the bonus drains by about that
				// share each frame and stops once it is 0.01 m or less. Example: a 2 m bonus at
				// 0.02 s per frame moves 0.04 m, leaving 1.96 m.
				float summaryDistancePerStep = Time.deltaTime * distanceByClicks * 1f;
				distanceByClicks -= summaryDistancePerStep;
				coveredDistance += summaryDistancePerStep;
			}
			// The base speed is 7 m/s, so without bonus 500 m takes about 71.4 s. EndGame fires on
			// the frame the total reaches 500.
			coveredDistance += Time.deltaTime * distancePerSecond;
			if(coveredDistance >= cyclingDistance) {
				EndGame();
			}
		}
	}

	/// <summary>
	/// Update sport logic in each game cycle.
	/// </summary>
	private void UpdateTextValues() {
		// Countdown: READY above 1 s left, STEADY above 0, and GO for the next second with the
		// start sound played once. After that the running time shows.
		float countingTimeLeft = countingDuration - (Time.time - countingStartTime);
		if (countingTimeLeft > 1f) {
			textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
		} else if (countingTimeLeft > 0) {
			textValueCounting.GetComponent<TextMesh>().text = "GET  STEADY  !!!";
		} else {
			if (countingTimeLeft > -1f) {
				if(soundStartPlayed == false) {
					if(PlayerPrefsManager.GetSettingsSounds()) {
						AudioSource audioSrc = gameObject.GetComponent<AudioSource>();
						audioSrc.clip = audioClipStartShot;
						audioSrc.Play();
					}
					soundStartPlayed = true;
				}
				textValueCounting.GetComponent<TextMesh>().text = "GO  !!!";
			} else {
				textValueCounting.GetComponent<TextMesh>().text = string.Empty;
				textValueTime.GetComponent<TextMesh>().text = "TIME: " + Mathf.Max(resultTime, 0f).ToString("F2");
			}
			// Within this post-countdown branch, the remaining distance, road and wheels are all
			// derived from coveredDistance.
			float cyclingDistanceLeft = cyclingDistance - coveredDistance;
			textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(cyclingDistanceLeft, 0f).ToString("F1") + "m";
			
			float lastPositionX = animationRoadStartPosition.x;
			// Example: at 250 m covered, the road x is 800 - 250 / 500 × 50000 = -24200.
			lastPositionX -= coveredDistance / cyclingDistance * animationRoadLength;
			roadAnimation.transform.localPosition = new Vector3(lastPositionX, roadAnimation.transform.localPosition.y, roadAnimation.transform.localPosition.z);

			float lastRotationRear = animationWheelStartRotation.y;
			// The rear wheel turns -360 degrees per 8 m and the front per 6 m. At 12 m they sit at
			// -540 and -720 degrees.
			lastRotationRear -= coveredDistance / 8 * 360f;
			wheelRearAnimation.transform.localRotation = Quaternion.Euler(new Vector3(animationWheelStartRotation.x, lastRotationRear, animationWheelStartRotation.z));

			float lastRotationFront = animationWheelStartRotation.y;
			lastRotationFront -= coveredDistance / 6 * 360f;
			wheelFrontAnimation.transform.localRotation = Quaternion.Euler(new Vector3(animationWheelStartRotation.x, lastRotationFront, animationWheelStartRotation.z));
		}
	}

	/// <summary>
	/// Used to proceed new animation phase when animation finished.
	/// </summary>
	public void ProceedAnimationFinished() {
		// Sets a looping 4 by 12 sheet of 48 frames whose duration follows the current bonus. It
		// registers this object as the controller's listener, so each call re-times the pedalling.
		AnimationController cntrl = playerAnimation.GetComponent<AnimationController>();
		cntrl.SetAnimationDurationTime(CalculateAnimationDuration());
		cntrl.SetAnimationPlayBackward(false);
		cntrl.SetAnimationRepeat(true);
		cntrl.SetTextureTilesX(4);
		cntrl.SetTextureTilesY(12);
		cntrl.SetAnimationStartFrame(0);
		cntrl.SetAnimationEndFrame(47);
		cntrl.SetAnimationActive(true);
		cntrl.SetAnimationListener(this);
	}

	private float CalculateAnimationDuration() {
		float animationSpeedUpDuration = 0.75f;
		float animationStartDuration = 1.25f;

		// Loop time falls from 1.25 s with no bonus to 0.5 s at 12 m or more. Example: a 6 m bonus
		// gives 1.25 - 0.75 × 0.5 = 0.875 s.
		float animationSpeedPower = (distanceByClicks) / 12f;
		animationSpeedPower = Mathf.Min(1f, Mathf.Max(0f, animationSpeedPower));
		return (animationStartDuration - (animationSpeedUpDuration * animationSpeedPower));
	}

}
