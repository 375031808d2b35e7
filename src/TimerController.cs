/*
 * Counts a level timer down while the owner calls UpdateTime each frame, shows it as seconds and
 * milliseconds, and in the last few seconds fades in a fill bar and ticks every second. TimerStart
 * sets the time and reveal threshold, TimerPause and TimerResume only flip timerActive, and
 * TimerStop also fades the bar out so the next run fades it in again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{
    public Text timerText;
    public Image progressBar;

    public float time = 60000; //seconds
    public float showTimerProgressThresholdDefault = 5; //seconds
    public float timerFadeInCompensationTime = 0.5f;
    public float progressObjFadeTime = 1;

    private float currentTotalTime = 0;
    private float nextSecondThreshold = 0;
    public bool timerActive = false;
    private bool timerVisible = false;
    private Vector3 progressObjectScale;
    private Animator timerAnimator;

    private float showTimerProgressThreshold;


    void Start() {
        timerAnimator = progressBar.gameObject.GetComponent<Animator>();
    }

    public void UpdateTime()
    {
        if (timerActive) {
            time -= Time.deltaTime;

            if (time <= showTimerProgressThreshold) {

                if (!timerVisible) {
                    timerVisible = true;
                    timerAnimator.Play("FadeIn");

                    // Ticks start from the whole second below the reveal time and stop once that
                    // floor reaches 0: revealed at 4.98, ticks follow just below 4, 3, 2 and 1.
                    nextSecondThreshold = Mathf.Floor(time);
                    SoundPlayer.Instance.Play("timer");
                }

                // The divisor trims off the fade-in time, so with threshold 5 and compensation 0.5
                // the bar is full at 4.5s and half full at 2.25s.
                progressBar.fillAmount = time / (showTimerProgressThreshold - timerFadeInCompensationTime);

                // Play ticking sound every second
                if (nextSecondThreshold > 0 && time < nextSecondThreshold) {
                    nextSecondThreshold = Mathf.Floor(time);
                    SoundPlayer.Instance.Play("timer");
                }
            }

            UpdateTimerText();
        }
    }


    void UpdateTimerText() {
        float seconds = Mathf.Floor(time);
        float milisec = Mathf.Floor((time - seconds) * 1000);

        // Pads seconds to two digits, so 7.25 shows as 07:250.
        string secondsText = ((seconds >= 10) ? seconds.ToString() : "0" + seconds.ToString());
        string milisecText = milisec.ToString("000");

        timerText.text = secondsText + ":" + milisecText;
    }

    public void TimerStart(float seconds) {
        if (seconds < showTimerProgressThresholdDefault) {
            showTimerProgressThreshold = seconds;
        } else {
            showTimerProgressThreshold = showTimerProgressThresholdDefault;
        }
        time = seconds;
        progressBar.fillAmount = 1;

        timerActive = true;
    }

    public void TimerStop(){
        timerActive = false;

        if (timerVisible) {
            timerVisible = false;
            timerAnimator.Play("FadeOut");
        }
    }

    public void TimerPause()
    {
        timerActive = false;
    }

    public void TimerResume()
    {
        timerActive = true;
    }
}
