/*
 * Tuning values for one board: its name, forces, torque, top speed, and ollie and spin powers,
 * which can be set per object in the inspector.
 */
using UnityEngine;

public class SkateBoardData : MonoBehaviour 
{
	public string boardName="Super Trick";
	public float upForce=2000f;
	public float torque=250f;
	public float maxSpeed=30f;
	public float OlliePowerOne=50000f;
	public float OllieFwdPower=100000f;
	public float InAirBoardSpinPower=30f;
}
