/*
 * Runs the swimming event. After StartGame, Update runs a two-second countdown, turns finger
 * strokes over two columns of button rows into row hits, and moves the swimmer until 100 m are
 * covered; EndGame then reports the time to the MenuController. Each of the 13 rows has its own
 * side flag, and a stroke over a row on its expected side flips it and stores 0.075 m. A stroke
 * during the countdown undoes all flips and clears the store. Stored distance drains into
 * swimmedDistance each frame on top of a 3 m/s base. UpdateTextValues handles text, the start shot
 * and pool scrolling, and ProceedAnimationFinished, reached through AnimationListener, starts the
 * looping swim cycle.
 */
using UnityEngine;

public class SportSwimmingController : MonoBehaviour, AnimationListener {

    public GameObject menuContainer;

    public GameObject[] buttonsLeft;
    public GameObject[] buttonsRight;

    public Material materialButton;
    public Material materialButtonDisabled;
    public Material materialSwimmerAnimation;

    public GameObject textValueCounting;
    public GameObject textValueTime;
    public GameObject textTextDistance;
    public GameObject textValueDistance;

    public GameObject swimmerAnimation;
    public GameObject poolAnimation;

    public AudioClip audioClipStartShot;

    public GameObject debugTextObject;

    private bool sportStarted;
    private bool swimStarted;
    private float resultTime;
    private float countingStartTime;
    /// <summary>
    /// Time of the first stroke after the start; the pool starts scrolling 0.2 s later.
    /// </summary>
    private float swimmingStartTime;
    /// <summary>
    /// Metres earned by row hits but not yet added to swimmedDistance; it is also read by
    /// CalculateAnimationDuration.
    /// </summary>
    private float distanceByClicks;
    private int numberOfClicks;
    private float swimmedDistance;
    private bool animationSwimmingPlayed;
    private bool animationPoolPlayed;
    /// <summary>
    /// swimmedDistance at the moment the pool began scrolling; the scroll maps the stretch from
    /// here to the finish onto the full pool length.
    /// </summary>
    private float animationPoolOffset;
    private bool soundStartPlayed;

    private float swimDistance = 100f;
    private float countingDuration = 2f;
    private float distancePerSecond = 3f;
    /// <summary>
    /// Metres stored for each row hit.
    /// </summary>
    private float distancePerClick = 0.075f;
    /// <summary>
    /// One flag per button row: false means the row's left button is active and expected, true
    /// means its right one is. ResetAnimations and ProceedFaultStart index buttonsLeft and
    /// buttonsRight up to 13, and ProceedFingerMove indexes this array by button count, so each
    /// button array needs exactly 13 entries.
    /// </summary>
    private bool[] sideSwither = new bool[13];
    private Vector3 swimmingPoolAnimationStartPosition = new Vector3(800f, 0f, 500f);
    /// <summary>
    /// Pool x travel over the stretch scrolled after animationPoolOffset.
    /// </summary>
    private float animationPoolLength = 15000f;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
        // proceed only, if sport started
        if (sportStarted)
        {
            UpdateTextValues();
            // calculate touch clicks and convert them to left and right clicks
            bool clickDetect = false;
            if (Input.touchCount > 0)
            {
                // Every touch is examined each frame, not only new ones, so a finger sliding down
                // across rows keeps producing hits.
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    // Touches moving up the screen are ignored; only still or downward touches can
                    // hit rows.
                    if (touch.deltaPosition.y > 0)
                    {
                        continue;
                    }
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject.tag.Equals("SportButton"))
                        {
                            // detect side
                            bool screenPositionSwitcher = false;
                            // The side comes from the name prefix, and a SportButton matching
                            // neither prefix counts as left. The call below sits before the ||, so
                            // each touch's rows are processed even after an earlier touch has
                            // already registered a stroke.
                            if (hit.collider.gameObject.name.StartsWith("ButtonLeft"))
                            {
                                screenPositionSwitcher = false;
                            }
                            else if (hit.collider.gameObject.name.StartsWith("ButtonRight"))
                            {
                                screenPositionSwitcher = true;
                            }
                            // A stroke is detected when any touch flips a row. The delta is
                            // scaled by deltaTime / touch.deltaTime to get this frame's share of
                            // the finger movement; a touch with no time of its own has not moved.
                            clickDetect = ProceedFingerMove(touch.position, touch.deltaTime > 0f ? Mathf.Abs(touch.deltaPosition.y * Time.deltaTime / touch.deltaTime) : 0f, touch.radius, 
                                screenPositionSwitcher) || clickDetect;
                        }
                    }
                }
            }
            // run, if sport already started counting
            if (swimStarted)
            {
                // play animation, if not already playing
                if (!animationSwimmingPlayed && clickDetect)
                {
                    // The first stroke after the start records swimmingStartTime and plays intro
                    // frames 0-49 once over 1.2 s, which report back to ProceedAnimationFinished.
                    // Distance for the stroke was already stored inside ProceedFingerMove.
                    swimmingStartTime = Time.time;
                    AnimationController animationController = swimmerAnimation.GetComponent<AnimationController>();
                    animationController.SetAnimationDurationTime(1.2f);
                    animationController.SetAnimationPlayBackward(false);
                    animationController.SetAnimationRepeat(false);
                    animationController.SetTextureTilesX(4);
                    animationController.SetTextureTilesY(25);
                    animationController.SetAnimationStartFrame(0);
                    animationController.SetAnimationEndFrame(49);
                    animationController.SetAnimationActive(true);
                    animationController.SetAnimationListener(this);
                    animationSwimmingPlayed = true;
                }
            }
            else
            {
                if (clickDetect)
                {
                    // ProceedFingerMove has already flipped rows and stored distance for this
                    // stroke; the false start undoes both.
                    ProceedFaultStart();
                }
                // check, if counting ended
                if (Time.time - countingStartTime >= countingDuration)
                {
                    // Swimming opens once two seconds have passed; a stroke in this same frame has
                    // already been treated as a false start.
                    swimStarted = true;
                }
            }
            // update position
            CalculateSwimmedDistance();
            // start pool movement shortly after swimming started
            if (!animationPoolPlayed && animationSwimmingPlayed && Time.time - swimmingStartTime > 0.2)
            {
                // The distance swum so far becomes the scroll's zero point, so the pool starts
                // from its start position without a jump.
                animationPoolPlayed = true;
                animationPoolOffset = swimmedDistance;
            }
        }
    }

    /**
     * starts sport
     */
    public void StartGame()
    {
        // Resets race state and stamps countingStartTime. The button rows are not touched here;
        // ResetAnimations and ProceedFaultStart restore them.
        sportStarted = true;
        swimStarted = false;
        resultTime = 0f;
        numberOfClicks = 0;
        distanceByClicks = 0f;
        swimmedDistance = 0f;
        countingStartTime = Time.time;
        swimmingStartTime = Time.time;
        animationSwimmingPlayed = false;
        animationPoolPlayed = false;
        animationPoolOffset = 0f;
        soundStartPlayed = false;
    }

    /**
     * ends sport
     */
    void EndGame()
    {
        // stop animation
        AnimationController animationController = swimmerAnimation.GetComponent<AnimationController>();
        // Stops both the swimmer animation and the pool's AnimationMoveController before clearing
        // sportStarted and handing resultTime to the MenuController.
        animationController.SetAnimationActive(false);
        AnimationMoveController animationMoveController = poolAnimation.GetComponent<AnimationMoveController>();
        animationMoveController.SetAnimationActive(false);
        // set is sport active flag
        sportStarted = false;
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
        // Restores the starting display, with every row set back to expecting the left button.
        textValueCounting.GetComponent<TextMesh>().text = "GET  READY  !!!";
        textValueTime.GetComponent<TextMesh>().text = string.Empty;
        textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(swimDistance, 0f).ToString("F1") + "m";
        swimmerAnimation.GetComponent<MeshRenderer>().material = materialSwimmerAnimation;
        poolAnimation.transform.localPosition = swimmingPoolAnimationStartPosition;
        for (int i = 0; i < sideSwither.Length; i++)
        {
            sideSwither[i] = false;
            if (!sideSwither[i])
            {
                buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButton;
                buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
            }
            else
            {
                buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
                buttonsRight[i].GetComponent<MeshRenderer>().material = materialButton;
            }
        }
    }

    /**
     * finger pressed or moved on button
     */
    bool ProceedFingerMove(Vector2 currentScreenPosition, float positionDelta, float positionRadius, bool screenPositionSwitcher)
    {
        // Returns true if at least one row was hit. The finger is treated as a vertical span from
        // one radius below its position up to one radius above where it was this frame, converted
        // to world y. That span is compared with each row on the touched side whose flag expects
        // that side.
        bool haveButtonClick = false;
        // get correct buttons, which are on current side
        GameObject[] currentButtons;
        if (screenPositionSwitcher == false)
        {
            currentButtons = buttonsLeft;
        }
        else
        {
            currentButtons = buttonsRight;
        }
        // move finger finger screen coordinate to world coordinate
        float fingerWorldCoordinateBottom = Camera.main.ScreenToWorldPoint(
            new Vector2(currentScreenPosition.x, currentScreenPosition.y - positionRadius)).y;
        float fingerWorldCoordinateTop = Camera.main.ScreenToWorldPoint(
            new Vector2(currentScreenPosition.x, currentScreenPosition.y + positionDelta + positionRadius)).y;
        // search for buttons on same height as finger
        int buttonTopBorderNumber = -1;
        int buttonBottomBorderNumber = -1;
        for (int i = 0; i < currentButtons.Length; i++)
        {
            // skip current button if wrong side
            if (screenPositionSwitcher != sideSwither[i])
            {
                continue;
            }
            // check finger position at button position
            GameObject currentButton = currentButtons[i];
            // A row spans localScale.z * 5 above and below its world y; it matches when this range
            // and the finger span overlap.
            float buttonBottomPosition = currentButton.transform.position.y - currentButton.transform.localScale.z * 5f;
            float buttonTopPosition = currentButton.transform.position.y + currentButton.transform.localScale.z * 5f;
            if ((buttonBottomPosition <= fingerWorldCoordinateTop) && (buttonTopPosition >= fingerWorldCoordinateBottom))
            {
                // Records the first and last matching row indices.
                if (buttonTopBorderNumber == -1)
                {
                    buttonTopBorderNumber = i;
                }
                buttonBottomBorderNumber = i;
            }
        }
        // proceed buttons per pixel, which finger moved
        for (int i = buttonTopBorderNumber; i <= buttonBottomBorderNumber && i >= 0; i++)
        {
            // Every row index from the first match to the last is hit, each with its current flag;
            // for matches at rows 3 and 5 that means rows 3, 4 and 5. With no match the start
            // index stays -1 and the loop does not run.
            ProceedButtonHit(i, sideSwither[i]);
            haveButtonClick = true;
        }
        return haveButtonClick;
    }

    /**
     * swap button, proceed sport animation
     */
    void ProceedButtonHit(int buttonNumber, bool currentSideSwitcher)
    {
        // increase
        numberOfClicks++;
        // Each row hit stores 0.075 m, so a stroke sweeping three rows stores 0.225 m.
        distanceByClicks += distancePerClick;
        // switch sides
        sideSwither[buttonNumber] = !currentSideSwitcher;
        // update buttons
        if (!sideSwither[buttonNumber])
        {
            // false lights the row's left button and true its right, matching the side that must
            // be stroked next.
            buttonsLeft[buttonNumber].GetComponent<MeshRenderer>().material = materialButton;
            buttonsRight[buttonNumber].GetComponent<MeshRenderer>().material = materialButtonDisabled;
        }
        else
        {
            buttonsLeft[buttonNumber].GetComponent<MeshRenderer>().material = materialButtonDisabled;
            buttonsRight[buttonNumber].GetComponent<MeshRenderer>().material = materialButton;
        }
    }

    /**
     * reset number of clicks and distance by clicks
     */
    void ProceedFaultStart()
    {
        // reset values
        numberOfClicks = 0;
        // Clears the stored strokes so the swimmer does not move until a stroke after the start.
        distanceByClicks = 0f;
        // update buttons
        for (int i = 0; i < sideSwither.Length; i++)
        {
            // Every row goes back to expecting the left button, undoing flips made during the
            // countdown.
            sideSwither[i] = false;
            if (!sideSwither[i])
            {
                buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButton;
                buttonsRight[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
            }
            else
            {
                buttonsLeft[i].GetComponent<MeshRenderer>().material = materialButtonDisabled;
                buttonsRight[i].GetComponent<MeshRenderer>().material = materialButton;
            }
        }
    }

    /**
     * calculate current position
     */
    void CalculateSwimmedDistance()
    {
        // Nothing moves until the first row hit after the start. Then half the stored distance per
        // second drains in, plus 3 m/s, and reaching 100 m calls EndGame.
        if (swimStarted)
        {
            resultTime = Time.time - (countingStartTime + countingDuration);
        }
        if (numberOfClicks > 0)
        {
            // check, if not all distance by clicks used
            if (distanceByClicks > 0.01)
            {
                // Example: 0.9 m stored and a 0.02 s frame move 0.009 m across; below 0.01 m the
                // remainder is left stored.
                float usedDistanceByClicks = Time.deltaTime * distanceByClicks * 0.5f;
                distanceByClicks -= usedDistanceByClicks;
                swimmedDistance += usedDistanceByClicks;
            }
            // proceed with distance per second
            swimmedDistance += Time.deltaTime * distancePerSecond;
            // check, if sport ended
            if (swimmedDistance >= swimDistance)
            {
                // EndGame clears sportStarted, so this fires at most once per race.
                EndGame();
            }
        }
    }

    void UpdateTextValues()
    {
        // countdown runs from 2 down through 0 and then goes negative; 0.5 s after the start it is
        // 1.5 and the text still reads GET READY.
        float countdown = countingDuration - (Time.time - countingStartTime);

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
            if (countdown > -1f)
            {
                // The start shot can only fire during the first second after the countdown, while
                // GO is shown. It is marked played even with sounds off.
                if (!soundStartPlayed)
                {
                    if (PlayerPrefsManager.GetSettingsSounds())
                    {
                        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
                        audioSource.clip = audioClipStartShot;
                        audioSource.Play();
                    }
                    soundStartPlayed = true;
                }
                textValueCounting.GetComponent<TextMesh>().text = "GO  !!!";
            }
            else
            {
                textValueCounting.GetComponent<TextMesh>().text = string.Empty;
                textValueTime.GetComponent<TextMesh>().text = "TIME: " + Mathf.Max(resultTime, 0f).ToString("F2");
            }
            // Remaining distance is clamped at zero for display, because the last frame can
            // overshoot 100 m.
            float distance = swimDistance - swimmedDistance;
            textValueDistance.GetComponent<TextMesh>().text = string.Empty + Mathf.Max(distance, 0f).ToString("F1") + "m";
            // update position
            if (animationPoolPlayed)
            {
                float newOffset = swimmingPoolAnimationStartPosition.x;
                // Maps progress over the stretch left when scrolling began onto 15000 units. With
                // an offset of 0.6 m and 50.3 m swum, (49.7 / 99.4) * 15000 = 7500, so x = 800 -
                // 7500 = -6700.
                newOffset -= ((swimmedDistance - animationPoolOffset) / (swimDistance - animationPoolOffset)) * animationPoolLength;
                poolAnimation.transform.localPosition = new Vector3(newOffset, poolAnimation.transform.localPosition.y,
                    poolAnimation.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Reached through AnimationListener when the intro ends. Loops frames 50-99 with a period that
    /// CalculateAnimationDuration takes from the distance stored at this moment.
    /// </summary>
    public void ProceedAnimationFinished()
    {
        AnimationController animationController = swimmerAnimation.GetComponent<AnimationController>();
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
    /// More stored distance shortens the loop: the store divided by 8 and clamped to 0-1 scales a
    /// 0.6 s cut from 1.4 s. So 4 m stored gives 1.4 - 0.6 * 0.5 = 1.1 s, and 8 m or more gives 0.8
    /// s.
    /// </summary>
    private float CalculateAnimationDuration()
    {
        float speedUpDuration = 0.6f;
        float maxDuration = 1.4f;
        float speedPower = distanceByClicks / 8f;
        speedPower = Mathf.Min(1f, Mathf.Max(0f, speedPower));
        return maxDuration - speedUpDuration * speedPower;
    }

}
