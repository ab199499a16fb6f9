/*
 * Handles the in-game menu buttons by switching which UI groups are active, setting Time.timeScale
 * to slow, freeze or resume play, and loading scenes. Start caches the transform of the object
 * tagged "skater", which ButtonResetBoard depends on. Pause and help both return to play through
 * ButtonResume, which restores normal time before re-enabling the HUD and gameplay groups.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour 
{
	public GameObject pause;
	public GameObject gamePlay;
	public GameObject HUD;
	public GameObject help;
	
	public GameObject upgradePanel;
	public GameObject locationsPanel;
	public GameObject freeFlightPanel;
	public GameObject timeChallengePanel;
	public GameObject timeChallengeClockPanel;
    public GameObject gameOverPanel;
    public GameObject coinsPanel;
    public string level;


    public Transform skater;

    void Start()
    {
      
        
        if (GameObject.FindGameObjectWithTag("skater"))
        {
            skater=GameObject.FindGameObjectWithTag("skater").transform;
        }
    }

    void Update()
    {
        
    
    }


    public void ButtonResetBoard()
    {
        // Puts the skater back at the object named "StartPosition" and zeroes both velocities, so
        // it keeps no momentum from before the reset.
        skater.position = GameObject.Find("StartPosition").transform.position;
        skater.rotation = GameObject.Find("StartPosition").transform.rotation;
        skater.rigidbody.velocity = Vector3.zero;
        skater.rigidbody.angularVelocity = Vector3.zero;
    }

	void ButtonHelp()
	{
		// A time scale of 0.01 leaves the game almost still, where ButtonPause stops it fully with
		// 0.
		Time.timeScale = .01f;
		help.SetActiveRecursively(true);
		HUD.SetActiveRecursively(false);
		gamePlay.SetActiveRecursively(false);
	}
	
	void ButtonPause()
	{
		Time.timeScale = 0.0f;
		pause.SetActiveRecursively(true);
		HUD.SetActiveRecursively(false);
		gamePlay.SetActiveRecursively(false);
	}

	 void GameOver()
	{
	
        Time.timeScale = 0.0f;
        gameOverPanel.SetActiveRecursively(true);
	}

	
	void ButtonResume()
	{
		// Time is restored before the null check, so play resumes even with no pause panel
		// assigned, and the panels are then left unchanged.
		Time.timeScale = 1.0f;
		
		if (pause == null)
			return;
		
		pause.SetActiveRecursively(false);
		HUD.SetActiveRecursively(true);
		gamePlay.SetActiveRecursively(true);
	}
	
	
	void ButtonQuit()
	{
        // Chooses the paid or free menu scene from the unlock flag that the loader scene sets.
        if(PrefManager.UnlockedGame)
    		Application.LoadLevel("levelMenuPaid");
        else
            Application.LoadLevel("levelMenu");
	}
	
	
	void ButtonReload()
	{
        print("LEvel");
		Application.LoadLevel(PrefManager.currentLevelName);
	}

	void ButtonChangeCamera()
	{
        GameObject.Find("Camera").SendMessage("ChangeCamera");
    }
	
	
	void Load()
	{
		
		// Puts this button's level into the shared static field, where the Loader scene reads it
		// to load that level in the background.
		PrefManager.currentLevelName=level;
		Application.LoadLevel("Loader");

	}

    void ButtonLoadShop()
    {
        Application.LoadLevel("Store");
    }
}
