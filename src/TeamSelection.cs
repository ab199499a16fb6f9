/*
 * Makes a scene object act as a menu button: hovering tints it green with one click sound, leaving
 * restores gray or white, and clicking either plays a menu animation or starts the game. escudo
 * picks the action: 20 to 23 play animations, 0 to 13 start play.
 */
using UnityEngine;

public class TeamSelection : MonoBehaviour {

	public int escudo;
	private int hoverCount;
	public Texture2D escudoUnico;
	public GameObject hud;
	public HUD hudScript;
	public GameObject player;
	public Transform startPosition;
	public Material material;
	public GameObject menuEntero;
	public SoundManager soundScript;
	public GameObject contentMenu;

	// Use this for initialization
	void Start () {
		// Start must run before any mouse event, since those use soundScript and hudScript.
		soundScript = Camera.mainCamera.GetComponent<SoundManager>();
		Screen.showCursor = true;
		hudScript = hud.GetComponent<HUD>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseOver()
	{
		// OnMouseOver fires every frame, so the counter limits tint and sound to once per hover
		// until OnMouseExit resets it.
		if( hoverCount < 1)
		{
			renderer.material.color = Color.green;
			soundScript.PlaySound(SoundManager.ID_Click,0.5f);
			hoverCount++;
		}
	}

	void OnMouseExit()
	{
		if(escudo >= 0 && escudo <= 13)
			renderer.material.color = Color.gray;
		else
			renderer.material.color = Color.white;
		hoverCount=0;
	}

	void OnMouseDown()
	{	
		soundScript.PlaySound(SoundManager.ID_Volver,0.5f);
		if(escudo == 20){
			menuEntero.animation.Play("AnimacionAEscudos");}
		if(escudo == 21){
			menuEntero.animation.Play("MenuAIns");}
		if(escudo == 22){
			menuEntero.animation.Play("DeEscudoAMenu");}
		if(escudo == 23){
			menuEntero.animation.Play("DeInsAMenu");}
		if(escudo >= 0 && escudo <= 13)
		{
			// The menu objects and main camera are destroyed before the HUD shows escudoUnico and
			// the player is spawned.
			Destroy(menuEntero.gameObject);
			Destroy(contentMenu.gameObject);
			Destroy(Camera.mainCamera.gameObject);
			hudScript.GameStarted = true;
			hudScript.escudo = escudoUnico;
			Instantiate(player, startPosition.position, transform.rotation);
			player = GameObject.FindWithTag("Player");
		}
	}
}
