/*
 * Runs the player in a timed star-collecting round. Each frame it moves the body from input axes,
 * counts the timer down to zero and checks the lose conditions. Trigger contacts with pickups
 * raise the star count, which shows the win message at three or more. Trigger contacts with
 * hazards lower health and the bar. The flag field steps from 0 to 1 to 2 so that the lose message
 * and chime fire once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class Movement : MonoBehaviour
{
    public GameObject winTextObject;
    public GameObject loseTextObject;
    public int maxHealth = 3;
    public float timer = 2f;  
    public GameObject introTextObject;  
    public AudioSource hurtSound;
    public AudioSource pickupSound;
    public AudioSource backgroundSound;
    public AudioSource winChime;
    public AudioSource loseChime;
    /// <summary>
    /// Seconds left in the round; Update stops it at exactly zero.
    /// </summary>
    public float timeRemaining = 13;
    public TextMeshProUGUI timerText;

    public TextMeshProUGUI starsText;
    public TextMeshProUGUI healthText;
    public Health healthBar;

    // Public variable of 'speed' can be modified by other objects and scripts
    public float speed;

    // Private  variables cannot be modified by other scripts or objects
    private Rigidbody2D rigidbody2d;

    // Public variable
    public int currentHealth;
    private int pickups;
    /// <summary>
    /// 0 while playing, 1 on the frame a loss is found, 2 once the lose chime has started.
    /// </summary>
    public int  flag;
    void Start()
    {
        gameObject.tag = "Player";
        // Allows unity scripts in this class to interact with physics objects
        rigidbody2d = GetComponent<Rigidbody2D>();
        currentHealth = maxHealth;
        winTextObject.SetActive(false);
        loseTextObject.SetActive(false);

        pickups = 0;
        SetStarsText();
        SetHealthText();
        SetIntroText();
    }

    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");

        Vector2 position = rigidbody2d.position;

        // With speed 1 and full input, this moves 2 units per second on each axis.
        position.x = position.x + 2f*speed * horizontal * Time.deltaTime;
        position.y = position.y +2f*speed * vertical * Time.deltaTime;

        rigidbody2d.MovePosition(position);
        transform.position = position;

        //for quitting the game
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
        //losing
        if (currentHealth == 0 && flag == 0) 
        {
            flag = 1;
            loseTextObject.SetActive(true);
            backgroundSound.Stop();
        }
        // Running out of time causes a loss here only with one star or fewer.
        if (pickups <= 1 && timeRemaining == 0 && flag == 0)
        {
            flag = 1;
            loseTextObject.SetActive(true);
            backgroundSound.Stop();
        }
        // Setting flag to 2 lets the chime start on a single frame only.
        if (flag == 1)
        {
            loseChime.Play();
            flag = 2;
        }
        //to reset game
        if (Input.GetKeyDown(KeyCode.Q))
        {
            SceneManager.LoadScene(0);
            Debug.Log("I\'m pressing Q");
        }
        //intro text
        timer -= Time.deltaTime;
        // The intro text shows for the first timer seconds, 2 by default.
        if (timer >= 0f)
        {
            introTextObject.SetActive(true);
        }
        else if (timer <= 0f)
        {
            introTextObject.SetActive(false);
        }
        
        //timer
        if (timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime;
        }
        else
        {
            // Clamping to zero lets the exact comparison in the time-out loss check match.
            timeRemaining = 0;

        }
        DisplayTime(timeRemaining);
    }

    // Changes health value
    private void ChangeHealth(int amount)
    {
        // Health stays between 0 and maxHealth, so the zero-health check can match exactly. With a
        // maximum of 3, each hit removes a third of the bar.
        currentHealth = Mathf.Clamp(currentHealth + amount, 0, maxHealth);
        healthBar.SetValue(currentHealth / (float)maxHealth);
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.CompareTag("Pickup"))
        {
            // Hiding the pickup stops it from being collected again.
            collider.gameObject.SetActive(false);
            
            pickups += 1;
            SetStarsText();
           pickupSound.Play();
        }
        if (collider.gameObject.CompareTag("collider"))
        {
            ChangeHealth(-1);
            SetHealthText();
            hurtSound.Play();
        }

    }

    private void SetStarsText()
    {
        
        starsText.text = "Stars: " + pickups.ToString();
        // This check runs on every star update, so it also fires on later pickups.
        if(pickups >= 3){
            winTextObject.SetActive(true);
            backgroundSound.Stop();
            winChime.Play();
        }
    }
    private void SetHealthText()
    {
        healthText.text = "Health:" + currentHealth.ToString();
        
    }
    void DisplayTime(float timeToDisplay)
    {
        if (timeToDisplay < 0)
        {
            timeRemaining = 0;
            timeToDisplay = 0;
        }
        
        // A value of 75.4 shows as 01:15.
        float minutes = Mathf.FloorToInt(timeToDisplay/60);
        float seconds =Mathf.FloorToInt(timeToDisplay % 60);
        timerText.text = "Time Remaining:"+ string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    private void SetIntroText()
    {
        introTextObject.SetActive(true);
    }

}
