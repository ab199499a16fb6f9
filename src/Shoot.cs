/*
 * Drives the first-person throw: it shows the hands while the ball is held, charges a power value
 * while the left mouse button is down, and spawns a ball object on release. Each frame it also
 * reads the HUD's countdown and game-over flags to play one-off clips through soundState, toggles
 * slow motion on T, and records which hoop lies ahead of the view and its scaled distance. Audio
 * goes through AudioSource channels created on the main camera in Start, and PlaySound sends each
 * clip ID to a fixed channel index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shoot : MonoBehaviour {
    public GameObject hud;
    public HUD hudScript;
    private MouseLook playerLookY;
    
    public GameObject ballGo;
    public GameObject handsG;
    public GameObject hands; 
    
    private IList<AudioSource> _channels;
    /// <summary>
    /// PlaySound uses channel indexes 0 to 5, so this must be at least 6 before Start runs, or the
    /// ID_Last10sec branch throws on an out-of-range list index.
    /// </summary>
    public int channelCount;
    public AudioClip[] clips;
    
    /// <summary>
    /// Left unassigned, so it defaults to 0 and selects clips[0]; every ID here is an index into
    /// clips.
    /// </summary>
    public static int ID_BackgroundMusic;
    public static int ID_Bounce = 1;
    public static int ID_Yeah = 2;
    public static int ID_Last5secToStart = 3;
    public static int ID_Bell = 4;
    public static int ID_Cheer = 5;
    public static int ID_Last10sec = 6;
    
    /// <summary>
    /// Seconds of scaled time the left button has been held, clamped to 1.
    /// </summary>
    public float power; 
    
    public float distanceHoop1;
    public float distanceHoop2;
    
    public int soundState;
    public int decisionFestejo;
    public int counterAgarralaBola;
    
    /// <summary>
    /// Charge band flags, each set by one power range in Update.
    /// </summary>
    public bool low;
    public bool low2;
    public bool medium;
    public bool medium2;
    public bool high;
    public bool high2;
    
    public bool inHand;
    bool changeTime;
    
    public Transform Hoop1;
    public Transform Hoop2;

    public bool lookingHoop1;
    public bool lookingHoop2;

    public bool soundCount;

    void Start () {
        
        // FindWithTag returns null when no object has the tag, so a missing Hud, Aro1 or Aro2 tag
        // makes the next line throw.
        hud = GameObject.FindWithTag("Hud");
        hudScript = hud.GetComponent<HUD>();
        
        playerLookY = gameObject.GetComponent<MouseLook>();

		Hoop1 = GameObject.FindWithTag("Aro1").transform;
		Hoop2 = GameObject.FindWithTag("Aro2").transform;

        hands.animation.Play("HandIddle");
        
		power = 0;
        
        soundState = 0;
        
        _channels = new List<AudioSource>();
        
        for(int i=0; i < channelCount; i++)
        {            
            // Each channel is its own AudioSource on the camera, so clips on different channels
            // can sound at once.
            _channels.Add(Camera.mainCamera.gameObject.AddComponent<AudioSource>());
        }
    }
    
    void Update () {
	    // soundState is a small state flag: 0 before the countdown ends, 1 after a throw or once
	    // the countdown ends, and 2 once the held-ball clip or the bell has played. Each check
	    // below fires a clip only once per state change.
	    if(hudScript.showTimerToStart == false && soundState == 0)
        {
            PlaySound(ID_Bounce, 0.2f);
            soundState = 1;
        }
        if(hudScript.gameOver == false)
        {
            // Mouse look is switched every frame from gameOver, which freezes the view once the
            // game ends.
            playerLookY.enabled = true;
        }
        else
        {
            playerLookY.enabled = false;
            
            // The bell plays once at game over, and only when soundState is 1, which is the state
            // after a throw.
            if(soundState == 1)
            {
                PlaySound(ID_Bell, 1);
                soundState = soundState+1;
            }
        }
        
        
        if(inHand == false)
        {
            // Hands stay hidden every frame no ball is held.
            handsG.SetActiveRecursively(false);
        }
        
        if(inHand == true)
        {
            
            soundCount = true;
            
            
            if(soundCount == true)
            {
                if(soundState == 1)
                {
                    PlaySound(ID_BackgroundMusic, 1);
                    soundState = 2;
                }
            }
            else
            {
                soundCount = false;
                StopSound(ID_BackgroundMusic);
            }
            
            handsG.SetActiveRecursively(true);
            hands.animation.CrossFade("HandIddle");
            
            if (Input.GetMouseButton(0))
            {
                soundCount = false;
                StopSound(ID_BackgroundMusic);
                hands.animation.Play("Pre2");
                
                // Time.deltaTime is scaled, so with slow motion at 0.3 a full charge takes about
                // 3.3 real seconds instead of 1.
                power = power + Time.deltaTime;
                
                // Each band clears the previous band's flag and sets its own, so during a steady
                // charge only the current band stays true; at power 0.6 medium2 is set and medium
                // cleared.
                if(power > 0 && power < 0.12f){ low = true; }
        
                if(power >= 0.12f && power < 0.25f){ low = false; low2 = true; }
        
                if(power >= 0.25f && power < 0.50f){ low2 = false; medium = true; }
        
                if(power >= 0.50f && power < 0.75f){ medium = false; medium2 = true; }
        
                if(power >= 0.75 && power < 0.90f){ medium2 = false; high = true; }
        
                if(power >= 0.90f){high = false; high2 = true;}
        
                // The clamp runs after the band checks, so a clamped power of 1 sits in the high2
                // band.
                if(power >= 1){ power = 1;}
            }
            else
            {
                hands.animation.Play("HandIddle");
            }
            
            // All six flags are cleared only when power is exactly zero.
            if(power == 0)
            {
                low = false; medium = false; high = false;
                
                low2 = false; medium2 = false; high2 = false;
            }
            
            if(Input.GetMouseButtonUp(0))
            {
                
                // The ball appears 2 units along the player's forward from the camera position,
                // with the player's rotation; this code gives it no velocity.
                Instantiate(ballGo, Camera.mainCamera.transform.position + transform.forward * 2, transform.rotation);
   
                inHand = false;
                
                soundCount = false;
                
                // Setting soundState back to 1 lets the held-ball clip play again on the next catch.
                counterAgarralaBola = counterAgarralaBola + 1;
                
                soundState = 1;
            }
        }
        
        if(Input.GetKeyDown(KeyCode.T))
        {
            // Each T press flips between 0.3 slow motion and normal speed.
            changeTime = !changeTime;
            if(changeTime == true)
            {
                Time.timeScale = 0.3f;
            }
            else
            {
                Time.timeScale = 1;
            }
                
        }
        
        
        // A hoop counts as looked at when its offset from the player lies more than 2 units ahead.
        // If both tests pass, the Hoop2 block runs last and wins.
        if(Vector3.Dot(Hoop1.transform.position - transform.position, Camera.mainCamera.transform.forward) > 2)
        {   
            lookingHoop2 = false;
            lookingHoop1 = true;
            
            if(lookingHoop1 == true)
            {
                // Distance is from the player, not the camera, divided by 2.35; a hoop 7.05 units
                // away gives 3.
                distanceHoop1 = Vector3.Distance(Hoop1.transform.position, transform.position)/2.35f;
            }
        }
        
        if(Vector3.Dot(Hoop2.transform.position - transform.position, Camera.mainCamera.transform.forward) > 2)
        {
            lookingHoop2 = true;
            lookingHoop1 = false;
            
            if(lookingHoop2 == true)
            {
                distanceHoop2 = Vector3.Distance(Hoop2.transform.position, transform.position)/2.35f;
            }
        }
        
        
    }
    
    /// <summary>
    /// While the start countdown shows, channel 0 only takes ID_Last5secToStart; after it ends,
    /// channel 0 only takes the looping ID_Bounce. The other IDs each own a channel and play
    /// whatever the countdown state, and volume is set after Play starts.
    /// </summary>
    public void PlaySound(int id, float volumen)
    {
        if(hudScript.showTimerToStart == true)
        {
            if(id == ID_Last5secToStart)
            {
                _channels[0].clip = clips[id];
                _channels[0].Play();
                 _channels[0].volume = volumen;
            }
        }
        else if(id == ID_Bounce)
        {
            _channels[0].clip = clips[id];
            _channels[0].Play();
            _channels[0].loop = true;
            _channels[0].volume = volumen;
        }
        
        if(id == ID_BackgroundMusic)
        {
            _channels[1].clip = clips[id];
            _channels[1].Play();
            _channels[1].loop = true;
             _channels[1].volume = volumen;
        }
        
        if(id == ID_Yeah)
        {
            _channels[2].clip = clips[id];
            _channels[2].Play();
             _channels[2].volume = volumen;
        }
        
        if(id == ID_Last10sec)
        {
            _channels[5].clip = clips[id];
            _channels[5].Play();
             _channels[5].volume = volumen;
        }
        
        
        if(id == ID_Bell)
        {
            _channels[3].clip = clips[id];
            _channels[3].Play();
             _channels[3].volume = volumen;
        }
        
        if(id == ID_Cheer)
        {
            // Random.Range with ints excludes the upper bound, giving 0 to 3, so the cheer plays
            // on 2 or 3, half the calls.
            decisionFestejo = Random.Range(0, 4);
            
            if(decisionFestejo >= 2)
            {
                _channels[4].clip = clips[id];
                _channels[4].Play();
                _channels[4].volume = volumen;
            }
        }
    }
    
    public void StopSound(int id)
    {
        // Stops channel 1, the channel PlaySound uses for ID_BackgroundMusic, whatever id is
        // passed.
        _channels[1].Stop();
    }
}
