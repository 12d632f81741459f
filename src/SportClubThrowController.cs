/*
 * Runs a timed club-throw event: after a two-second countdown the player has ten seconds to tap a
 * lit button whose column alternates between right and left. Update forwards began touches to the
 * button logic while the window is open. UpdateTextValues drives the clock, starts the throw
 * animation near the window's end, shows the flight distance and ends the game.
 * ProceedAnimationFinished is a phase machine that chains the thrower's frame animations, then
 * turns the tap count into a distance and sends club and scenery flying. StartGame begins a run,
 * and ResetAnimations restores the idle scene.
 */
using UnityEngine;

/// <summary>
/// Class that controls sport "Clubthrow".
/// </summary>
public class SportClubThrowController : MonoBehaviour, AnimationListener {

	/// <summary>
	/// Steps of the throw animation. Each ProceedAnimationFinished call plays the step for the
	/// current value and advances it, from START through PHASE_5, then PHASE_6 and END. NONE means
	/// no throw yet and lets UpdateTextValues start it once per run.
	/// </summary>
	public enum ThrowPhase {NONE, START, PHASE_1, PHASE_2, PHASE_3, PHASE_4, PHASE_5, PHASE_6, THROW, END};

	public GameObject menuContainer;

	public GameObject animationContainer;
	public GameObject animationBase;
	public GameObject animationClub;
	public Material animationBaseMaterial;
	public Material animationBaseEndMaterial;

	public GameObject[] buttonsLeft;
	public GameObject[] buttonsRight;
	public Material materialButton;
	public Material materialButtonDisabled;

	public GameObject textValueCounting;
	public GameObject textTextDistance;
	public GameObject textValueDistance;

	public AudioClip audioClipStartShot;

	private bool sportStarted;
	private bool throwStarted;

	private float countingStartTime;

	/// <summary>
	/// Net count of correct taps. A correct tap adds one and a wrong tap removes one, never going
	/// below zero. CalculateResult loops this many times.
	/// </summary>
	private float numberOfClicks;

	/// <summary>
	/// Encodes the lit button. A negative n lights buttonsLeft[-n-1], a positive n lights
	/// buttonsRight[n-1], and zero means none is lit and every tap is ignored. Example: -2 lights
	/// the second left button.
	/// </summary>
	private int activeButton;

	private float throwedDistance;

	private ThrowPhase throwPhase;

	/// <summary>
	/// Seconds of countdown before the throw window opens. The window then lasts throwingDuration
	/// and the flight flightDuration, all measured from countingStartTime.
	/// </summary>
	private float countingDuration = 2f;
	private float throwingDuration = 10f;
	private float flightDuration = 2.5f;
	/// <summary>
	/// Each net tap adds distancePerClick, less one hundredth per earlier tap, on top of
	/// distanceStart metres; see CalculateResult.
	/// </summary>
	private float distancePerClick = 0.35f;
	private float distanceStart = 19.95f;

	/// <summary>
	/// Scenery container start position. During the flight it moves +200 units in x per metre
	/// thrown.
	/// </summary>
	private Vector3 animationContainerStartPosition = new Vector3(800f, 0f, 500f);

	/// <summary>
	/// Club path in local units: a start, a midpoint whose x is set from the distance at release,
	/// and an end at -200 units per metre. The y and z given here are kept.
	/// </summary>
	private Vector3 clubStartPosition = new Vector3(-115f, 2f, -90f);
	private Vector3 clubHalfPosition = new Vector3(0f, 2f, -375f);
	private Vector3 clubEndPosition = new Vector3(0f, 2f, 300f);

	private Quaternion clubStartRotation = Quaternion.Euler(new Vector3(0, 240, 180));

	/// <summary />
	void Start () {
	}
	
	/// <summary />
	void Update () {
		// Touches are read only while both sportStarted and throwStarted hold. throwStarted turns
		// true once the countdown reaches zero, and BlockActiveButton clears it again at release
		// or reset.
		if(sportStarted) {
			UpdateTextValues();
			if(throwStarted) {
				if (Input.touchCount > 0) {
					for (int i = 0; i < Input.touches.Length; i++) {
						Touch theTouch = Input.GetTouch(i);
						if (theTouch.phase == TouchPhase.Began) {
							Ray ray = Camera.main.ScreenPointToRay (theTouch.position);
							RaycastHit hit;
							if (Physics.Raycast (ray, out hit)) {
								if(hit.collider.gameObject.tag.Equals("SportButton")) {
									ProceedButtonClick(hit.collider.gameObject);
									// Only the first began touch that hits a sport button in a
									// frame is handled, so two fingers landing together count
									// once.
									break;
								}
							}
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// Used to start game: button select.
	/// </summary>
	public void StartGame() {
		sportStarted = true;
		throwStarted = false;
		numberOfClicks = 0;
		countingStartTime = Time.time;
		throwedDistance = 0f;
		throwPhase = ThrowPhase.NONE;
		// Lights the first button right away. When activeButton is zero, as after ResetAnimations,
		// the first lit button is on the right.
		RefreshActiveButton();
	}

	/// <summary>
	/// Clearing sportStarted stops Update from reading input or updating texts. The final distance
	/// goes to the menu controller.
	/// </summary>
	private void EndGame() {
		sportStarted = false;
		menuContainer.GetComponent<MenuController>().PlaySoundSportFinished();
		menuContainer.GetComponent<MenuController>().OnSportFinished(throwedDistance);
	}

	/// <summary>
	/// Restores the idle scene and blocks all buttons. It does not reset counters or timers;
	/// StartGame does that.
	/// </summary>
	public void ResetAnimations() {
		throwPhase = ThrowPhase.NONE;
		BlockActiveButton();
		animationBase.GetComponent<MeshRenderer>().material = animationBaseMaterial;
		animationClub.SetActive(false);
		textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
		textTextDistance.GetComponent<TextMesh>().text = "Time left:";
		// Shows the full throwing time, 10.0 sec, before the run starts.
		textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(throwingDuration, 0f).ToString("F1") + " sec";
		animationContainer.transform.localPosition = animationContainerStartPosition;
	}

	private void ProceedButtonClick(GameObject hittedButton) {
		GameObject[] currentButtons;
		// A tap on the unlit column is ignored and costs nothing. Only taps on the lit column are
		// judged.
		if(hittedButton.name.StartsWith("ButtonLeft")) {
			if(activeButton >= 0) {
				return;
			}
			currentButtons = buttonsLeft;
		} else if(hittedButton.name.StartsWith("ButtonRight")) {
			if(activeButton <= 0) {
				return;
			}
			currentButtons = buttonsRight;
		} else {
			return;
		}
		for(int i = 0; i < currentButtons.Length; i++) {
			if(hittedButton == currentButtons[i]) {
				// A tap is correct only when the tapped index matches the lit one. Either way
				// RefreshActiveButton then flips the lit column, so a wrong tap on the right still
				// moves play to the left.
				if(Mathf.Abs(activeButton) == (i + 1)) {
					ProceedButtonClickedCorrectly();
				} else {
					ProceedButtonClickedIncorrectly();
				}
				break;
			}
		}
	}

	private void ProceedButtonClickedCorrectly() {
		numberOfClicks++;
		RefreshActiveButton();
	}

	private void ProceedButtonClickedIncorrectly() {
		numberOfClicks--;
		if(numberOfClicks < 0) {
			numberOfClicks = 0;
		}
		RefreshActiveButton();
	}

	private void RefreshActiveButton() {
		// Draws a 1-based index from buttonsLeft's length for either column. Random.value can be
		// exactly 1, which would give Length + 1, hence the clamp. Example with four buttons: 0.6
		// gives floor(2.4) + 1 = 3.
		int newActiveButton = Mathf.FloorToInt(Random.value * buttonsLeft.Length) + 1;
		if(newActiveButton > buttonsLeft.Length) {
			newActiveButton = buttonsLeft.Length;
		}

		// Any positive value turns negative, and any zero or negative value turns positive, so the
		// lit column alternates on every refresh.
		if(activeButton > 0) {
			activeButton = -newActiveButton;
		} else {
			activeButton = newActiveButton;
		}
		// Repaints both columns so that no button other than the lit one uses materialButton.
		for (int i = 0; i < buttonsLeft.Length; i++) {
			if (activeButton < 0 && (i + 1) == Mathf.Abs(activeButton)) {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButton;
			} else {
				buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
			}
		}
		for (int i = 0; i < buttonsRight.Length; i++) {
			if (activeButton > 0 && (i + 1) == Mathf.Abs(activeButton)) {
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButton;
			} else {
				buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
			}
		}
	}

	private void BlockActiveButton() {
		// Zero makes ProceedButtonClick ignore every tap, and clearing throwStarted stops Update
		// from passing touches on at all.
		activeButton = 0;
		throwStarted = false;
		for (int i = 0; i < buttonsLeft.Length; i++) {
			buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
		}
		for (int i = 0; i < buttonsRight.Length; i++) {
			buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
		}
	}

	private void StartThrowAnimation() {
		// Calling the phase machine directly with START plays the first frame animation. Later
		// phases run on each further call of ProceedAnimationFinished, which this class registers
		// itself to receive.
		throwPhase = ThrowPhase.START;
		ProceedAnimationFinished();
	}

	private void CalculateResult() {
		float addDistance = 0f;
		for (int i = 0; i < numberOfClicks; i++) {
			// Each tap is worth 0.35 m less 0.01 m per earlier tap, never under 0.03 m (reached
			// from i = 32), plus a random 0.00 to 0.05 m in whole hundredths. Example: three taps
			// give 0.35 + 0.34 + 0.33 = 1.02 m plus up to 0.15 m, so 20.97 to 21.12 m in all. Zero
			// taps give 19.95 m.
			float addForClick = Mathf.Max(0.03f, distancePerClick - (0.01f * i));
			addForClick += Mathf.Round(Random.value * 5f) / 100f;
			addDistance += addForClick;
		}
		throwedDistance = distanceStart + addDistance;
	}

	/// <summary>
	/// Used to proceed new animation phase when animation finished.
	/// </summary>
	public void ProceedAnimationFinished() {
		// Rebinds this listener and the 6 by 6 sprite sheet on every call, then runs the branch
		// for throwPhase and advances it.
		AnimationController controller = animationBase.GetComponent<AnimationController>();
		controller.SetAnimationListener(this);
		controller.SetAnimationRepeat(false);
		controller.SetTextureTilesX(6);
		controller.SetTextureTilesY(6);
		// The five frame steps swing forward and back twice, then once more. Their durations sum
		// to 0.8 + 0.8 + 0.6 + 0.6 + 0.3 = 3.1 s, just under the 3.2 s left when UpdateTextValues
		// starts them.
		if(throwPhase == ThrowPhase.START) {
			controller.SetAnimationDurationTime(0.8f);
			controller.SetAnimationPlayBackward(false);
			controller.SetAnimationStartFrame(0);
			controller.SetAnimationEndFrame(23);
			controller.SetAnimationActive(true);
			throwPhase = ThrowPhase.PHASE_1;
		} else if(throwPhase == ThrowPhase.PHASE_1) {
			controller.SetAnimationDurationTime(0.8f);
			controller.SetAnimationPlayBackward(true);
			controller.SetAnimationStartFrame(0);
			controller.SetAnimationEndFrame(23);
			controller.SetAnimationActive(true);
			throwPhase = ThrowPhase.PHASE_2;
		} else if(throwPhase == ThrowPhase.PHASE_2) {
			controller.SetAnimationDurationTime(0.6f);
			controller.SetAnimationPlayBackward(false);
			controller.SetAnimationStartFrame(0);
			controller.SetAnimationEndFrame(29);
			controller.SetAnimationActive(true);
			throwPhase = ThrowPhase.PHASE_3;
		} else if(throwPhase == ThrowPhase.PHASE_3) {
			controller.SetAnimationDurationTime(0.6f);
			controller.SetAnimationPlayBackward(true);
			controller.SetAnimationStartFrame(0);
			controller.SetAnimationEndFrame(29);
			controller.SetAnimationActive(true);
			throwPhase = ThrowPhase.PHASE_4;
		} else if(throwPhase == ThrowPhase.PHASE_4) {
			controller.SetAnimationDurationTime(0.3f);
			controller.SetAnimationPlayBackward(false);
			controller.SetAnimationStartFrame(0);
			controller.SetAnimationEndFrame(34);
			controller.SetAnimationActive(true);
			throwPhase = ThrowPhase.PHASE_5;
		} else if(throwPhase == ThrowPhase.PHASE_5) {
			// At release, input is shut off and the distance is fixed before any position depends
			// on it.
			BlockActiveButton();
			CalculateResult();
			// Positions scale at 200 units per metre. For 21 m the end x is -4200 and the midpoint
			// x is -4200 × 0.296875 = -1246.875.
			clubHalfPosition = new Vector3(200f * throwedDistance * 0.296875f * -1, clubHalfPosition.y, clubHalfPosition.z);
			clubEndPosition = new Vector3(200f * throwedDistance * -1, clubEndPosition.y, clubEndPosition.z);
			Vector3 animationContainerEndPosition = animationContainerStartPosition;
			animationContainerEndPosition.x += 200f * throwedDistance;
			Debug.Log("clubHalfPosition: " + clubHalfPosition);
			Debug.Log("clubEndPosition: " + clubEndPosition);
			animationBase.GetComponent<MeshRenderer>().material = animationBaseEndMaterial;
			animationClub.SetActive(true);
			animationClub.transform.localPosition = clubStartPosition;
			AnimationMoveController controllerClub = animationClub.GetComponent<AnimationMoveController>();
			controllerClub.SetAnimationListener(this);
			controllerClub.SetAnimationStartPosition(clubStartPosition);
			controllerClub.SetAnimationEndPosition(clubHalfPosition);
			// The two club legs take 0.296875 and 0.703125 of flightDuration, which sum to 1. That
			// gives 0.742 s here and 1.758 s in PHASE_6, as long together as the container's move.
			controllerClub.SetAnimationDurationTime(flightDuration * 0.296875f);
			controllerClub.SetGravity(1);
			controllerClub.SetAnimationActive(true);

			AnimationRotationController controllerClubRotation = animationClub.GetComponent<AnimationRotationController>();
			// The spin and the container move take a null listener. The phases advance from the
			// club's move controller, which gets this object.
			controllerClubRotation.SetAnimationListener(null);
			controllerClubRotation.SetAnimationDirection(new Vector3(0, -360, 0));
			controllerClubRotation.SetAnimationStartRotation(clubStartRotation);
			controllerClubRotation.SetAnimationDurationTime(0.4f);
			// The spin runs without end until the END branch switches it off.
			controllerClubRotation.SetIsAnimationInfinite(true);
			controllerClubRotation.SetAnimationActive(true);

			AnimationMoveController controllerContainer = animationContainer.GetComponent<AnimationMoveController>();
			controllerContainer.SetAnimationListener(null);
			controllerContainer.SetAnimationStartPosition(animationContainerStartPosition);
			controllerContainer.SetAnimationEndPosition(animationContainerEndPosition);
			controllerContainer.SetAnimationDurationTime(flightDuration);
			controllerContainer.SetAnimationActive(true);

			throwPhase = ThrowPhase.PHASE_6;
		} else if(throwPhase == ThrowPhase.PHASE_6) {
			animationBase.GetComponent<MeshRenderer>().material = animationBaseEndMaterial;
			animationClub.SetActive(true);

			// The falling leg starts from the midpoint computed at release.
			animationClub.transform.localPosition = clubHalfPosition;
			AnimationMoveController controllerClub = animationClub.GetComponent<AnimationMoveController>();
			controllerClub.SetAnimationListener(this);
			controllerClub.SetAnimationStartPosition(clubHalfPosition);
			controllerClub.SetAnimationEndPosition(clubEndPosition);
			controllerClub.SetAnimationDurationTime(flightDuration * 0.703125f);
			controllerClub.SetGravity(-1);
			controllerClub.SetAnimationActive(true);

			throwPhase = ThrowPhase.END;
		} else if(throwPhase == ThrowPhase.END) {
			// END only stops the club's spin. The game itself ends from UpdateTextValues once the
			// flight time and a short hold have passed.
			animationBase.GetComponent<MeshRenderer>().material = animationBaseEndMaterial;

			AnimationRotationController controllerClubRotation = animationClub.GetComponent<AnimationRotationController>();
			controllerClubRotation.SetAnimationActive(false);
		}
	}

	/// <summary>
	/// Update sport logic in each game cycle.
	/// </summary>
	private void UpdateTextValues() {
		// Countdown bands: READY above 1 s left, STEADY above 0, then START for one second, after
		// which the text clears.
		float countingTimeLeft = countingDuration - (Time.time - countingStartTime);
		if (countingTimeLeft > 1f) {
			textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
		} else if (countingTimeLeft > 0) {
			textValueCounting.GetComponent<TextMesh>().text = "GET  STEADY  !!!";
		} else {
			if (countingTimeLeft > -1f) {
				// The start sound plays only on the first frame of that second, while throwStarted
				// is still false, and only if the sound setting allows it.
				if(throwStarted == false) {
					if(PlayerPrefsManager.GetSettingsSounds()) {
						AudioSource audioSrc = gameObject.GetComponent<AudioSource>();
						audioSrc.clip = audioClipStartShot;
						audioSrc.Play();
					}
				}
				throwStarted = true;
				textValueCounting.GetComponent<TextMesh>().text = "START  !!!";
			} else {
				textValueCounting.GetComponent<TextMesh>().text = string.Empty;
			}
			// Seconds left in the throw window, counted from the end of the countdown. Example:
			// 8.9 s after StartGame this is 10 - (8.9 - 2) = 3.1, below 3.2, so the throw
			// animation starts.
			float throwingTimeLeft = throwingDuration - (Time.time - countingStartTime - countingDuration);
			// The NONE check makes this fire once, since the phase machine moves off NONE at once.
			if(throwingTimeLeft < 3.2f && throwPhase == ThrowPhase.NONE) {
				StartThrowAnimation();
			}
			if (throwingTimeLeft > 0) {
				textTextDistance.GetComponent<TextMesh>().text = "Time left:";
				textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(throwingTimeLeft, 0f).ToString("F1") + " sec";
			} else {
				// After the window closes, its negative remainder counts flight time. Example: at
				// -1.25 s with a 21 m throw, the display reads 21 × 1.25 / 2.5 = 10.50m.
				float flyingTimeLeft = flightDuration + throwingTimeLeft;
				if(flyingTimeLeft > 0) {
					float flyedDistance = throwedDistance * (-1 * throwingTimeLeft / flightDuration);
					textTextDistance.GetComponent<TextMesh>().text = "Distance:";
					textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(flyedDistance, 0f).ToString("F2") + "m";
				} else {
					// The final distance stays shown for 0.35 s after the flight. Then EndGame
					// runs and sportStarted stops further updates.
					if(flyingTimeLeft > -0.35f) {
						textTextDistance.GetComponent<TextMesh>().text = "Distance:";
						textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(throwedDistance, 0f).ToString("F2") + "m";
					} else {
						EndGame();
					}
				}
			}
		}
	}

}
