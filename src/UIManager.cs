/*
 * Holds the UI labels and panels and runs small label effects: AnimateLabel moves the info label
 * in and back out, and AnimateScoreLabel flashes the score green for one second. ScoreManager
 * reaches these labels through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {
    public UILabel Score;
    public UILabel Timer;
    public UILabel Info;

    public GameObject InfoAsGO;
    public GameObject ScoreAsGO;

    public GameObject PanelMain;
    public GameObject PanelOptions;

    bool isAnimatingScore;

    public static UIManager Instance;


	void Awake () 
    {
        Instance = this;
	}
	
	// Update is called once per frame
	void Update () 
    {

	


	}




    public void AnimateLabel()
    {
        
        // The second tween has a one-second delay, so the label moves to y 20 over half a second
        // and starts back to y 256 at the one-second mark.
        iTween.MoveTo(InfoAsGO, iTween.Hash("y", 20, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInCubic));
        iTween.MoveTo(InfoAsGO, iTween.Hash("y", 256, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInCubic, "delay", 1));
    }

    public void AnimateScoreLabel()
    {
        // The flag ignores repeat calls during the one-second flash, so the color coroutines do
        // not pile up.
        if (isAnimatingScore)
            return;

        Score.color = Color.green;
        StartCoroutine("ScoreColorChange");
        isAnimatingScore = true;
        
    }

    IEnumerator ScoreColorChange()
    {
        
        yield return new WaitForSeconds(1f);
        Score.color = Color.white;
        isAnimatingScore = false;
    }
}
