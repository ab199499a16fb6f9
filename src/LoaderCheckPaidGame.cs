/*
 * Sets the unlock flag for builds not marked free, starts loading the paid or free level menu in
 * the background, and updates a UISlider with the load progress every 0.01 seconds until the scene
 * changes.
 */
using UnityEngine;

public class LoaderCheckPaidGame : MonoBehaviour 
{

    public AsyncOperation loadOp;
    private UISlider slider;
    public bool IsFree;

    void Start()
    {
        if (!IsFree)
            PlayerPrefs.SetInt("Unlock", 1);


        // The flag stays at 1 in PlayerPrefs once written, so this also unlocks later runs where
        // IsFree is set.
        if (PlayerPrefs.GetInt("Unlock") == 1)
            PrefManager.UnlockedGame = true;

        string sceneToLoad;
   
        if(PrefManager.UnlockedGame)
        {
            sceneToLoad = "LevelMenuScenePaid";
        }

        else
            sceneToLoad = "LevelMenu";

        PlayerPrefs.Save();
        slider = gameObject.GetComponent<UISlider>();
        loadOp = Application.LoadLevelAsync(sceneToLoad);

        InvokeRepeating("count", .01F, .01f);
    }

    void count()
    {
        slider.sliderValue = loadOp.progress;
    }
}
