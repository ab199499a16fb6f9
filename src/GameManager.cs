using UnityEngine;

/// <summary>
/// CanPlay is true from Start until ScoreManager's TimeLeft reaches 0.
/// </summary>
public class GameManager : MonoBehaviour {

    public bool CanPlay;
    public static GameManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CanPlay = true;
    }

    void Update()
    {
        if (ScoreManager.Instance.TimeLeft <= 0)
            CanPlay = false;
    }
}
