using UnityEngine;
using TMPro;

/// <summary>
/// Class for timer so player can keep track of time in battle
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class BattleTimer : MonoBehaviour
{
    /// <summary>
    /// The time text
    /// </summary>
    [SerializeField]
    private TMP_Text timeText;

    /// <summary>
    /// Body of counter
    /// </summary>
    private float counter;

    /// <summary>
    /// The seconds
    /// </summary>
    private int seconds;

    /// <summary>
    /// The minutes
    /// </summary>
    private int minutes;

    /// <summary>
    /// The started
    /// </summary>
    private bool started;

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        counter = 0;
        seconds = 0;
        minutes = 0;
        started = false;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
        if (started)
        {
            counter += Time.deltaTime;

            if (counter >= 60)
            {
                minutes++;
                counter = 0;
            }

            seconds = (int)Mathf.Floor(counter);
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
    }

    /// <summary>
    /// Starts the timer.
    /// </summary>
    public void StartTimer()
    {
        ResetTimer();
        started = true;
    }

    /// <summary>
    /// Resets the timer.
    /// </summary>
    public void ResetTimer()
    {
        counter = 0;
        seconds = 0;
        minutes = 0;
        timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    /// <summary>
    /// Stops the timer.
    /// </summary>
    public void StopTimer()
    {
        started = false;
    }

    /// <summary>
    /// Resumes the timer.
    /// </summary>
    public void ResumeTimer()
    {
        started = true;
    }
}
