// A plain stand-in for Standard Assets' MouseLook, not the real script: the scripts only switch it on and off.
using UnityEngine;

public class MouseLook : MonoBehaviour { }
