/*
 * Keeps a pool of AudioSources on the main camera and plays each requested clip, chosen by index
 * into clips, on the first idle one. Start builds the pool, so PlaySound must not run before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public int channelCount;
    public GameObject camerGo;
    private IList<AudioSource> _channels;
    public AudioClip[] clips; 
    public static int ID_Click = 0;
    public static int ID_Volver = 1;
    
    void Start () 
    {
        _channels = new List<AudioSource>();
        
        camerGo = Camera.main.gameObject;
        
        for(int i=0; i < channelCount; i++)
        {           
            _channels.Add(camerGo.AddComponent<AudioSource>());
        } 
    }
    
    public void PlaySound(int id, float volumen)
    {
        int channel = FindChannel();
        
        if(channel == -1)
        {
            return;
        }
        
        _channels[channel].clip = clips[id];
        _channels[channel].Play();
        _channels[channel].volume = volumen; 
    }
    
    public int FindChannel()
    {
        for(int i=0; i < channelCount; i++)
        {
            // Linear scan; the lowest idle index wins.
            if(!_channels[i].isPlaying)
            {
                return i;
            }
        }
        // -1 means every channel is busy, and PlaySound then drops the request.
        return -1;
    }
}
