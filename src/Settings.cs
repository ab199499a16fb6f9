/*
 * Holds the player count, darts thrown and current player, reached through the static Instance set
 * in Awake.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
public int NumberOfPlayers;
public int NumberOfDartsThrown;
public int CurrentPlayer;
public static Settings Instance;

    private void Awake()
    {
        Instance = this;
    }
}
