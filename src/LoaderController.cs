/*
 * Runs the loading screen. On its first frame it shows a promotion line if
 * StatisticsServerController returns a non-empty one, then starts loading build scene 1 in the
 * background. Meanwhile FixedUpdate draws a row of dots that grows to 15 and shrinks back over a
 * 30-second cycle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoaderController : MonoBehaviour
{
    public GameObject loadingProgresText;
    public GameObject promotionText;

    private float startTime;
    private bool loadStarted;

    private void Start()
    {
        Screen.fullScreen = true;
        startTime = Time.time;
    }

    private void Update()
    {
        // The flag makes the promotion check and the scene load run only once.
        if (!loadStarted)
        {
            string promotion = StatisticsServerController.GetPromotion();
            if (promotion != string.Empty)
            {
                promotionText.GetComponent<TextMesh>().text = "FREE  VERSION  FOR:\n" + promotion;
            }
            SceneManager.LoadSceneAsync(1);
            loadStarted = true;
        }
    }

    private void FixedUpdate()
    {
        // 30 second time cycle
        float time = Time.time - startTime;

        if (time > 30)
        {
            startTime = Time.time;
        }
        // One dot per elapsed second, counting back down after 15; for example, 20 seconds gives
        // 30 - 20 = 10 dots.
        int displayDots = Mathf.RoundToInt(time / 1);
        if (displayDots > 15)
        {
            displayDots = 30 - displayDots;
        }

        TextMesh loadingProgresTextMesh = loadingProgresText.GetComponent<TextMesh>();
        loadingProgresTextMesh.text = string.Empty;
        for (int i = 0; i < displayDots; i++)
        {
            loadingProgresTextMesh.text += ".";
        }
    }
}
