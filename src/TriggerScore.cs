/*
 * Two-stage hoop scoring: a trigger with intTrigger 0 sets into when a layer-8 collider enters,
 * and one with intTrigger 1 scores only if its linked first trigger has set into. Only the second
 * stage resolves its HUD, Score, Limitation and linked trigger in Start.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour {
    
    public int intTrigger;
    
    public GameObject scoreboard;
    public Score scoreScript;
    
    public bool into;
    
    public GameObject entraGo;
    public TriggerScore triggerEntra;
    
    public GameObject limit;
    public Limitation limitScript;
    public AudioClip netAudio;
    
    public GameObject hud;
    public HUD hudScript;
    
    void Start () {
        
        if(intTrigger == 1)
        {
        hudScript = hud.GetComponent<HUD>();
        
        scoreScript = scoreboard.GetComponent<Score>();
        
        triggerEntra = entraGo.GetComponent<TriggerScore>();
        
        limitScript = limit.GetComponent<Limitation>();
        }
        
    }
    
    void Update () {

	}
    
    void OnTriggerEnter (Collider c)
    {
      
      if(intTrigger == 0)
      {
      if(c.collider.gameObject.layer == 8) 
      {
          into = true;
         
      }
      }
      
      if(intTrigger == 1)
      {
      	if(c.collider.gameObject.layer == 8 && triggerEntra.into == true)
      	{
          // The net sound plays even when neither doble nor triple is set, and into then stays
          // true.
          audio.clip = netAudio;
          audio.Play();
          
          if(limitScript.doble == true)
          {
            // Clearing the linked flag means the next score needs another pass through the first
            // trigger.
            triggerEntra.into = false;
            hudScript.FeedbackDoble();
            scoreScript.PlusScore(2); 
          }
          
          if(limitScript.triple == true)
          {
            triggerEntra.into = false;
            hudScript.FeedbackTriple();
            scoreScript.PlusScore(3); 
          }
      	}
      }

    }
}
