using UnityEngine;

/// <summary>
/// On the scoreboard: the court's total points.
/// </summary>
public class Score : MonoBehaviour {

    public int total;

    public void PlusScore(int points)
    {
        total += points;
    }
}
