/*
 * Holds state shared across scenes: the unlock flag, the name of the level to load, and the most
 * recently woken instance.
 */
using UnityEngine;

public class PrefManager : MonoBehaviour {

	public static PrefManager Instance;
	public static bool UnlockedGame;
	public string NextSceneToLoad;
    public static string currentLevelName;
	
	void Awake()
	{
		Instance = this;
	}
	
	
	void Update () 
	{
	
	}
}
