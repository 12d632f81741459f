/*
 * Runs the sprint event. After StartGame, Update runs a two-second countdown, reads taps on the
 * two run buttons and advances the runner until 100 m are covered, and EndGame then hands the
 * elapsed time to the MenuController on menuContainer. Taps must alternate, starting with the
 * right button. Each accepted tap adds to a stored distance that drains into the runner's position
 * over the following frames, on top of a constant base speed. UpdateTextValues shows the
 * countdown, time and remaining distance and scrolls the lane, and ProceedAnimationFinished,
 * called back through AnimationListener, switches the runner sprite sheet to its looping run.
 */
using UnityEngine;

public class SportSprintController : MonoBehaviour, AnimationListener {

    public GameObject menuContainer;

    public GameObject buttonLeft;
    public GameObject buttonRight;

    public Material materialButtonLeft;
    public Material materialButtonLeftDisabled;
    public Material materialButtonRight;
    public Material materialButtonRightDisabled;
    public Material materialRunnerAnimation;

    public GameObject textValueCounting;
    public GameObject textValueTime;
    public GameObject textTextDistance;
    public GameObject textValueDistance;

    public GameObject runnerAnimation;
    public GameObject laneAnimation;

    public AudioClip audioClipStartShot;

    public GameObject debugTextObject;

    private bool sprintStarted;
    private bool runStarted;
    /// <summary>
    /// False while the right button is the one to tap next, true while the left one is; ProceedRun
    /// flips it on each accepted tap.
    /// </summary>
    private bool sideSwither;
    /// <summary>
    /// Seconds since the countdown ended, updated only once the run has started; this is the value
    /// passed to OnSportFinished.
    /// </summary>
    private float resultTime;
    private float countingStartTime;
    /// <summary>
    /// Metres earned by taps but not yet added to runnedDistance; CalculateRunnedDistance drains it
    /// and CalculateAnimationDuration reads it to set the run speed.
    /// </summary>
    private float distanceByClicks;
    /// <summary>
    /// Counts accepted taps; while it is zero the runner does not move and the go animation is not
    /// started.
    /// </summary>
    private int numberOfClicks;
    private float runnedDistance;
    /// <summary>
    /// One-shot flags so the ready animation, the go animation and the start shot each fire at most
    /// once per StartGame.
    /// </summary>
    private bool animationReadyPlayed;
    private bool animationGoPlayed;
    private bool soundStartPlayed;

    /// <summary>
    /// Race length in metres; both the lane scroll and the remaining-distance text are scaled from
    /// it.
    /// </summary>
    private float runDistance = 100f;
    private float countingDuration = 2f;
    /// <summary>
    /// Base metres per second, applied only after the first accepted tap.
    /// </summary>
    private float distancePerSecond = 4f;
    private float distancePerClick = 0.5f;
    /// <summary>
    /// Local position of the lane at 0 m; only its x changes during the race.
    /// </summary>
    private Vector3 animationLaneStartPosition = new Vector3(800f, 2f, 500f);
    /// <summary>
    /// Lane x travel over the whole race, so each metre moves the lane 200 units to the left.
    /// </summary>
    private float animationLaneLength = 20000f;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
        // proceed only, if sport started
        if (sprintStarted)
        {
            // Runs before this frame's tap and distance step, so the display shows the state left
            // by the previous frame.
            UpdateTextValues();
            // calculate touch clicks and convert them to left and right clicks
            bool clickDetect = false;
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    // Only touches that began this frame count, so holding a finger down gives a
                    // single tap.
                    if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject.tag.Equals("SportButton"))
                            {
                                // A hit counts only on the button currently expected: left when
                                // sideSwither is true, right when it is false. Tapping the same
                                // button twice in a row does nothing.
                                if ((sideSwither == true && hit.collider.gameObject.name.Equals("ButtonRunLeft")) ||
                                    (sideSwither == false && hit.collider.gameObject.name.Equals("ButtonRunRight")))
                                {
                                    clickDetect = true;
                                }
                            }
                        }
                        // Stops after the first newly begun touch whether or not it hit the
                        // expected button, so at most one tap is accepted per frame.
                        break;
                    }
                }
            }
            // run, if sport already started counting
            if (runStarted)
            {
                if (clickDetect)
                {
                    ProceedRun();
                }
            }
            else
            {
                if (clickDetect)
                {
                    // A tap before the countdown ends is a false start and clears the click count
                    // and stored distance.
                    ProceedFaultStart();
                }
                // check, if counting ended
                if (Time.time - countingStartTime >= countingDuration)
                {
                    // Running opens once two seconds have passed; a tap in this same frame has
                    // already been handled as a false start above.
                    runStarted = true;
                }
            }
            // update position
            CalculateRunnedDistance();
        }
    }

    /**
     * starts sport
     */
    public void StartGame()
    {
        // Resets all per-race state and stamps countingStartTime, from which both the countdown
        // and resultTime are measured.
        sprintStarted = true;
        runStarted = false;
        sideSwither = false;
        resultTime = 0f;
        numberOfClicks = 0;
        distanceByClicks = 0f;
        runnedDistance = 0f;
        countingStartTime = Time.time;
        animationReadyPlayed = false;
        animationGoPlayed = false;
        soundStartPlayed = false;
        // update buttons
        if (sideSwither)
        {
            buttonLeft.GetComponent<MeshRenderer>().material = materialButtonLeft;
            buttonRight.GetComponent<MeshRenderer>().material = materialButtonRightDisabled;
        }
        else
        {
            // With sideSwither false, the right button is lit and expected first.
            buttonLeft.GetComponent<MeshRenderer>().material = materialButtonLeftDisabled;
            buttonRight.GetComponent<MeshRenderer>().material = materialButtonRight;
        }
    }

    /**
     * ends sport
     */
    void EndGame()
    {
        // stop animation
        AnimationController controller = runnerAnimation.GetComponent<AnimationController>();
        // Stops the runner animation and clears sprintStarted so that Update ignores later frames,
        // then reports resultTime to the MenuController.
        controller.SetAnimationActive(false);
        // set is sport active flag
        sprintStarted = false;
        // play sound
        menuContainer.GetComponent<MenuController>().PlaySoundSportFinished();
        // call sport ended event
        menuContainer.GetComponent<MenuController>().OnSportFinished(resultTime);
    }

    /**
     * restore positions and animations
     */
    public void ResetAnimations()
    {
        // Restores the pre-race display: 100.0m remaining, the runner material, the lane at its
        // start position, and the right button lit with sideSwither false.
        textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
        textValueTime.GetComponent<TextMesh>().text = string.Empty;
        textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(runDistance, 0f).ToString("F1") + "m";
        runnerAnimation.GetComponent<MeshRenderer>().material = materialRunnerAnimation;
        laneAnimation.transform.localPosition = animationLaneStartPosition;
        sideSwither = false;
        if (sideSwither)
        {
            buttonLeft.GetComponent<MeshRenderer>().material = materialButtonLeft;
            buttonRight.GetComponent<MeshRenderer>().material = materialButtonRightDisabled;
        }
        else
        {
            buttonLeft.GetComponent<MeshRenderer>().material = materialButtonLeftDisabled;
            buttonRight.GetComponent<MeshRenderer>().material = materialButtonRight;
        }
    }

    /**
     * swap button, increment number of clicks, increase distance by clicks
     */
    void ProceedRun()
    {
        // switch sides
        sideSwither = !sideSwither;
        // update buttons
        if (sideSwither)
        {
            // After the flip, true means the left button is expected next, so left is lit and
            // right is dimmed.
            buttonLeft.GetComponent<MeshRenderer>().material = materialButtonLeft;
            buttonRight.GetComponent<MeshRenderer>().material = materialButtonRightDisabled;
        }
        else
        {
            buttonLeft.GetComponent<MeshRenderer>().material = materialButtonLeftDisabled;
            buttonRight.GetComponent<MeshRenderer>().material = materialButtonRight;
        }
        // increase
        numberOfClicks++;
        // Each tap stores 0.5 m; CalculateRunnedDistance feeds it into runnedDistance over the
        // following frames rather than all at once.
        distanceByClicks += distancePerClick;
    }

    /**
     * reset number of clicks and distance by clicks
     */
    void ProceedFaultStart()
    {
        // With numberOfClicks back at zero, the runner stays still until a new tap.
        numberOfClicks = 0;
        distanceByClicks = 0f;
    }

    /// <summary>
    /// Advances the runner once per frame. Nothing moves until the first accepted tap after the
    /// start; then the 4 m/s base speed plus a share of the stored tap distance is added each
    /// frame, and reaching 100 m ends the race.
    /// </summary>
    void CalculateRunnedDistance()
    {
        if (runStarted)
        {
            // resultTime counts from the end of the countdown, not from the first tap, so a late
            // first tap adds to the time.
            resultTime = Time.time - (countingStartTime + countingDuration);
        }
        if (numberOfClicks > 0)
        {
            // check, if not all distance by clicks used
            if (distanceByClicks > 0.01)
            {
                // Twice the stored distance is drained per second, so the store decays smoothly.
                // With 1.0 m stored and a 0.02 s frame, 0.04 m moves across and 0.96 m stays
                // stored; below 0.01 m the remainder is left stored.
                float usedDistanceByClicks = Time.deltaTime * distanceByClicks * 2f;
                distanceByClicks -= usedDistanceByClicks;
                runnedDistance += usedDistanceByClicks;
            }
            // proceed with distance per second
            runnedDistance += Time.deltaTime * distancePerSecond;
            // check, if sport ended
            if (runnedDistance >= runDistance)
            {
                // EndGame clears sprintStarted, so this fires at most once per race.
                EndGame();
            }
        }
    }

    void UpdateTextValues()
    {
        // countdown runs from 2 down through 0 and then goes negative; 0.7 s after StartGame it is
        // 1.3, so the ready animation has started and the text reads GET READY.
        float countdown = countingDuration - (Time.time - countingStartTime);

        // update animation
        if (!animationReadyPlayed && countdown < 1.5)
        {
            // From 0.5 s after StartGame the ready pose plays once, using frames 0-24 of the 4 by
            // 25 sheet over 0.6 s. It has no listener, so nothing follows it.
            AnimationController animationController = runnerAnimation.GetComponent<AnimationController>();
            animationController.SetAnimationDurationTime(0.6f);
            animationController.SetAnimationPlayBackward(false);
            animationController.SetAnimationRepeat(false);
            animationController.SetTextureTilesX(4);
            animationController.SetTextureTilesY(25);
            animationController.SetAnimationStartFrame(0);
            animationController.SetAnimationEndFrame(24);
            animationController.SetAnimationActive(true);
            animationController.SetAnimationListener(null);
            animationReadyPlayed = true;
        }

        // update text
        if (countdown > 1f)
        {
            textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
        } 
        else if (countdown > 0f)
        {
            textValueCounting.GetComponent<TextMesh>().text = "GET  STEADY  !!!";
        }
        else
        {
            // play sound
            if (!soundStartPlayed)
            {
                // The shot is marked as played even when sounds are off, so turning sounds on
                // later does not fire it mid-race.
                if (PlayerPrefsManager.GetSettingsSounds())
                {
                    AudioSource audioSource = gameObject.GetComponent<AudioSource>();
                    audioSource.clip = audioClipStartShot;
                    audioSource.Play();
                }
                soundStartPlayed = true;
            }

            // update animation
            if (!animationGoPlayed && numberOfClicks > 0)
            {
                // The go animation waits for the first tap after the start. It plays frames 25-49
                // once in 0.25 s and then reports back through ProceedAnimationFinished.
                AnimationController animationController = runnerAnimation.GetComponent<AnimationController>();
                animationController.SetAnimationDurationTime(0.25f);
                animationController.SetAnimationPlayBackward(false);
                animationController.SetAnimationRepeat(false);
                animationController.SetTextureTilesX(4);
                animationController.SetTextureTilesY(25);
                animationController.SetAnimationStartFrame(25);
                animationController.SetAnimationEndFrame(49);
                animationController.SetAnimationActive(true);
                animationController.SetAnimationListener(this);
                animationGoPlayed = true;
            }

            // GO stays up for the first second after the countdown; after that the running time
            // replaces it.
            if (countdown > -1f)
            {
                textValueCounting.GetComponent<TextMesh>().text = "GO  !!!";
            }
            else
            {
                textValueCounting.GetComponent<TextMesh>().text = string.Empty;
                textValueTime.GetComponent<TextMesh>().text = "TIME: " + Mathf.Max(resultTime, 0f).ToString("F2");
            }
            // Remaining distance is clamped at zero for display, because the last frame can
            // overshoot 100 m.
            float distance = runDistance - runnedDistance;
            textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(distance, 0f).ToString("F1") + "m";
            // update position
            float newPositionOffset = animationLaneStartPosition.x;
            // Lane x moves linearly with progress: at 50 m it is 800 - 0.5 * 20000 = -9200.
            newPositionOffset -= (runnedDistance / runDistance) * animationLaneLength;
            laneAnimation.transform.localPosition = new Vector3(newPositionOffset, 
                laneAnimation.transform.localPosition.y, laneAnimation.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Called through AnimationListener when the go animation ends. It switches to the repeating
    /// run cycle, frames 50-99, with a period that CalculateAnimationDuration derives from the
    /// distance stored at this moment.
    /// </summary>
    public void ProceedAnimationFinished()
    {
        AnimationController animationController = runnerAnimation.GetComponent<AnimationController>();
        animationController.SetAnimationDurationTime(CalculateAnimationDuration());
        animationController.SetAnimationPlayBackward(false);
        animationController.SetAnimationRepeat(true);
        animationController.SetTextureTilesX(4);
        animationController.SetTextureTilesY(25);
        animationController.SetAnimationStartFrame(50);
        animationController.SetAnimationEndFrame(99);
        animationController.SetAnimationActive(true);
        animationController.SetAnimationListener(this);
    }

    /// <summary>
    /// The loop gets faster as more click distance is stored. Stored distance is scaled by 2.5 and
    /// clamped to 0-1, then the result runs from 0.65 s (idle) down to 0.45 s. For example, 1.25
    /// stored gives 0.65 - 0.2*0.5 = 0.55 s.
    /// </summary>
    private float CalculateAnimationDuration()
    {
        float speedUpDuration = 0.2f;
        float maxDuration = 0.65f;
        float speedPower = distanceByClicks / 2.5f;
        speedPower = Mathf.Min(1f, Mathf.Max(0f, speedPower));
        return maxDuration - speedUpDuration * speedPower;
    }
}
