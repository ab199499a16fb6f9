/*
 * Static helpers for best times, time formatting and steering angles. Best times are stored in
 * PlayerPrefs as float seconds under the caller's key. A stored 0, which is also what GetFloat
 * returns for a missing key, means that no time has been recorded. SaveBestTimeAsString writes a
 * time only when it beats the stored one, and GetBestTimeAsStringMinsSecs reads it back as minutes
 * and seconds.
 */
using UnityEngine;

public class FenvotroSavedPrefs : MonoBehaviour
{
    static public int coinsMultiplier=1;
    static public int numberOfCoins;
    static public int checkpointHighNumber=1000;
    static public int AllLevelsUnlocked;

    static public string currentBoard = "Skunk";
    static public string currentLeveName = "Tropics 1";

    static private string bestTimeSaved = "BestTimeSaved";

    static private string coinUnlockedFileName = "coinlocked";
    static private string levelsUnlockedFileName = "coinlocked";

    static public int speedBoost;

    static public string GetBestTimeAsStringMinsSecs(string fileName)
    {
        Debug.Log("Getting Best time for " + fileName);
        float bestTimeFloat = PlayerPrefs.GetFloat(fileName);


        // Zero means that no time has been recorded, so a dash placeholder is shown instead of
        // "0:00".
        if(bestTimeFloat == 0)
        {
            return "-/--";
        }

        // For example, 125.7 seconds gives 2 minutes and floor(5.7) = 5 seconds, formatted as
        // "2:05".
        int minutes = Mathf.FloorToInt(bestTimeFloat / 60F);
        int seconds = Mathf.FloorToInt(bestTimeFloat - minutes * 60);


        return string.Format("{0:0}:{1:00}", minutes, seconds);
    }
    static public string SaveBestTimeAsString(float lastTime, string fileName)
    {

        float bestTimeFloat = PlayerPrefs.GetFloat(fileName);


        Debug.Log("Checking  best time for saving  " + fileName);

        // A lower time is better, and a stored 0 is replaced by any time, so the first finish is
        // always saved.
        if (bestTimeFloat > lastTime || bestTimeFloat == 0)
        {
            Debug.Log("Saving  " + fileName + " with time of " + lastTime);
            PlayerPrefs.SetFloat(fileName, lastTime);
            PlayerPrefs.Save();

            return "New Best Time!";
      
        }

        else
        {
            return "No New Best Time";
        }

    }

    static public string ConvertFloatToMinsSecs(float countDown)
    {
        int minutes = Mathf.FloorToInt(countDown / 60F);
        int seconds = Mathf.FloorToInt(countDown - minutes * 60);


        return string.Format("{0:0}:{1:00}", minutes, seconds);
    }

    static public float calculateDifferenceBetweenAngles(float firstAngle, float secondAngle)
    {
        // Wraps the signed difference into the range -180 to 180 before taking its size; for
        // example, 350 and 10 give -340, which wraps to 20.
        float difference = secondAngle - firstAngle;
        while (difference < -180) difference += 360;
        while (difference > 180) difference -= 360;
        return Mathf.Abs(difference);
    }

    static public float  AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
    // The sign of the cross product along up shows which side of fwd the target is on, and 0 means
    // the two directions are parallel.
    Vector3 perp = Vector3.Cross(fwd, targetDir);
    float dir = Vector3.Dot(perp, up);

    if (dir > 0.0) {
        return 1.0f;
    } else if (dir < 0.0) {
        return -1.0f;
    } else {
        return 0.0f;
    }
  }
}
