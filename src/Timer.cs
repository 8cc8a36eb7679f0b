/*
 * Counts down a separate timer each frame and writes it as minutes and seconds to a label. Once it
 * reaches zero, it turns on the lose message.
 */
using UnityEngine;
using TMPro;
public class Timer : MonoBehaviour
{
    public float timeRemaining = 13;
    public TextMeshProUGUI timerText;
    public GameObject loseTextObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timeRemaining > 0)
        {
        timeRemaining -= Time.deltaTime;
        }
        else
        {
            timeRemaining = 0;
            // This repeats on every frame after time runs out.
            loseTextObject.SetActive(true);

        }
        DisplayTime(timeRemaining);
    }

    private void SetTimerText()
    {
        
    }
    void DisplayTime(float timeToDisplay)
    {
        if (timeToDisplay < 0)
        {
            timeRemaining = 0;
            timeToDisplay = 0;
        }
        
        // 13 shows as 00:13, and 59.9 as 00:59.
        float minutes = Mathf.FloorToInt(timeToDisplay/60);
        float seconds =Mathf.FloorToInt(timeToDisplay % 60);
        timerText.text = "Time Remaining:"+ string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
