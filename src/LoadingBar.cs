/*
 * Starts loading the level named in PrefManager.currentLevelName in the background and shows its
 * progress on this object's UISlider every frame.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour {

    public AsyncOperation loadOp;
    private UISlider slider;
    // Use this for initialization
    void Start()
    {
       
            slider = gameObject.GetComponent<UISlider>();

            loadOp = Application.LoadLevelAsync(PrefManager.currentLevelName);

    }

    // Update is called once per frame
    void Update()
    {
        if (slider == null || loadOp == null)
            return;
        slider.numberOfSteps = 100;
        // Progress above 0.85 is drawn as a full bar, so the bar reaches its end before the scene
        // switches.
        if (loadOp.progress > 0.85)
        {
            slider.sliderValue = 1;
        }

        else
            slider.sliderValue = loadOp.progress;
    }
}
