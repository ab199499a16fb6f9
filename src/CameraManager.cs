using UnityEngine;

/// <summary>
/// On the object named "Camera": ChangeCamera enables the next of its cameras and disables the others.
/// </summary>
public class CameraManager : MonoBehaviour {

    public Camera[] cameras;
    int current;

    void ChangeCamera()
    {
        current = (current + 1) % cameras.Length;
        for (int i = 0; i < cameras.Length; i++)
            cameras[i].enabled = i == current;
    }
}
