using UnityEngine;

/// <summary>
/// On the object tagged "Hud". Once GameStarted is set, the start countdown runs, then the game time;
/// both count down in seconds. The feedback text shows "+2" or "+3" for a moment after a basket.
/// </summary>
public class HUD : MonoBehaviour {

    public bool GameStarted;
    public bool showTimerToStart = true;
    public bool gameOver;
    public float timeToStart = 5f;
    public float gameTime = 60f;
    public Texture2D escudo;
    public string feedback = string.Empty;

    void Update () {
        if (!GameStarted || gameOver)
            return;

        if (showTimerToStart)
        {
            timeToStart -= Time.deltaTime;
            if (timeToStart <= 0)
                showTimerToStart = false;
        }
        else
        {
            gameTime -= Time.deltaTime;
            if (gameTime <= 0)
                gameOver = true;
        }
    }

    public void FeedbackDoble()
    {
        feedback = "+2";
        Invoke("ClearFeedback", 1f);
    }

    public void FeedbackTriple()
    {
        feedback = "+3";
        Invoke("ClearFeedback", 1f);
    }

    void ClearFeedback()
    {
        feedback = string.Empty;
    }
}
