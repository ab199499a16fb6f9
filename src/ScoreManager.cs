/*
 * Keeps the score and a countdown and writes both to UIManager's labels. Timer runs every second
 * from Start but counts down only while GameManager allows play, and the score text is refreshed
 * every frame. UIManager.Instance has to be set already, and UIManager's Awake does that.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour {

    public int Score;
    public int BestScore;
    public int TimeLeft=90;
    public static ScoreManager Instance;

    private void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        Score = 0;
        BeginTimer();
	}

    void BeginTimer()
    {
        InvokeRepeating("Timer", 1, 1);
    }

    public void ShowInfo(string info)
    {
        StartCoroutine("DoInfo", info);
    }

    IEnumerator DoInfo(string info)
    {
        UIManager.Instance.AnimateLabel();
        UIManager.Instance.Info.text = info;
        // The message stays for three seconds and then the label is cleared, so an earlier call's
        // timer can clear a newer message.
        yield return new WaitForSeconds(3f);
        UIManager.Instance.Info.text = string.Empty;
    }

    void Timer()
    {
        if (!GameManager.Instance.CanPlay)
            return;

        TimeLeft -= 1;
        UIManager.Instance.Timer.text = "Time Left : " + TimeLeft.ToString();
    }

    void  Update()
    {
        UIManager.Instance.Score.text = "Score : " + Score.ToString();
    }
}
