/*
 * Lets the player pick one of three bikes shown on a rotating plate and start a race once the
 * saved coin count unlocks it. Start reads coins from PlayerPrefs, or on first launch stores the
 * first-start flag and a zero coin count, and then loads textures into the button styles. OnGUI
 * draws the coin bar and bike banner. The prev and next buttons cycle GangBike, SuperBike and
 * DirtBike in opposite orders, switching which bike object is active and updating
 * GameControl.PlayerBike, the name and the status text. Back loads scene 0, and start loads scene
 * 2 unless the bike is locked.
 */
using UnityEngine;

[System.Serializable]
public class SelectionMenuScript : MonoBehaviour {
	//local Data
	private int w,h;
	public GameObject SuperBike, GangBike, DirtBike;
	private Transform Plate;
	
	
	
	//GUI elements
	public GUIStyle MainGUI, PrevBtnStyle, NextBtnStyle, BackBtnStyle, StartBtnStyle;
	private Texture CoinsBarTex,LoadingTex,LockedTex;
	private Texture PrevBtnTex, PrevSelectedBtnTex, NextBtnTex, NextSelectedBtnTex, BackBtnTex, BackSelectedBtnTex, StartBtnTex, StartSelectedBtnTex;
	private Texture BikeTitleFrame;
	private string BikeName, BikeStatus;
	private int CoinsCollected;
	private bool isLocked;
	private bool isLoading;
	
	/// <summary>
	/// Seeds the banner text for the GangBike, which matches the PlayerBike value Start sets.
	/// </summary>
	public SelectionMenuScript() {
		BikeName = "Gang Bike";
		BikeStatus = "Top Speed 180 km/h";
	}
	
	public virtual void Start () {
		
		w = Screen.width;
		h = Screen.height; 
		Plate = GameObject.Find("plate").transform;
		// The choice is reset to GangBike each time this menu starts.
		GameControl.PlayerBike = "GangBike";
		// Any stored value other than "false", including a missing key, takes the first-start
		// path; there CoinsCollected keeps its default 0, matching the 0 saved.
		if(PlayerPrefs.GetString(GameControl.FIRST_START_KEY) == "false") {
			CoinsCollected = PlayerPrefs.GetInt(GameControl.COINS_KEY, 0);
		} else {
			PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
			PlayerPrefs.SetInt(GameControl.COINS_KEY, 0);
			PlayerPrefs.Save();
		}
		BikeTitleFrame= Resources.Load("BikeBanner") as Texture;
		LockedTex = Resources.Load("Locked") as Texture;
		LoadingTex = Resources.Load("LoadingBg") as Texture;
		CoinsBarTex = Resources.Load("CoinsBar") as Texture;
		
		// Buttons style
		PrevBtnStyle.normal.background = Resources.Load("PrevOff") as Texture2D;
		PrevBtnStyle.hover.background = Resources.Load("PrevOn") as Texture2D;
		PrevBtnStyle.active.background = Resources.Load("PrevOn") as Texture2D;
		
		NextBtnStyle.normal.background = Resources.Load("NextOff") as Texture2D;
		NextBtnStyle.hover.background = Resources.Load("NextOn") as Texture2D;
		NextBtnStyle.active.background = Resources.Load("NextOn") as Texture2D;
		
		BackBtnStyle.normal.background = Resources.Load("BackOff") as Texture2D;
		BackBtnStyle.hover.background = Resources.Load("BackOn") as Texture2D;
		BackBtnStyle.active.background = Resources.Load("BackOn") as Texture2D;
		
		StartBtnStyle.normal.background = Resources.Load("StartOff") as Texture2D;
		StartBtnStyle.hover.background = Resources.Load("StartOn") as Texture2D;
		StartBtnStyle.active.background = Resources.Load("StartOn") as Texture2D;
		
		
	}
	
	public virtual void Update () {
		// The plate turns 0.5 degrees per frame, so its speed follows the frame rate.
		Plate.Rotate(Vector3.up * .5f, Space.Self);
	}
	public virtual void OnGUI () {
		
		// The coin bar is 0.2w by 0.06w, and the label inside is placed by fractions of that size;
		// at w=800 the bar is 160x48 and the label sits at (64, 9.6).
		Rect CoinsBarRect=new Rect(0.07f*w,0,0.2f*w,0.06f*w);
		GUI.BeginGroup(CoinsBarRect);
		int CoinsWidth=(int)CoinsBarRect.width;
		int CoinsHeight=(int)CoinsBarRect.height;
		GUI.DrawTexture(new Rect(0,0,CoinsWidth,CoinsHeight), CoinsBarTex);
				// Size and colour are set on the shared MainGUI before each label, so each label
				// uses whatever was set just before it.
				MainGUI.fontSize=20;
				MainGUI.normal.textColor=Color.gray;
				GUI.Label( new Rect(0.4f*CoinsWidth, 0.2f*CoinsHeight, 0.3f*CoinsWidth,0.1f*CoinsWidth),string.Empty+CoinsCollected , MainGUI);
		GUI.EndGroup();
		
		
		Rect BikeTitleRect = new Rect(0.2f*w,0, 0.6f*w, 0.28f*w);
		GUI.BeginGroup(BikeTitleRect);
		int BikeWidth=(int)BikeTitleRect.width;
		int BikeHeight=(int)BikeTitleRect.height;
		GUI.DrawTexture(new Rect(0,0,BikeWidth,BikeHeight), BikeTitleFrame);
				MainGUI.fontSize=35;
				MainGUI.normal.textColor=Color.black;
				GUI.Label( new Rect(0.2f*BikeWidth, 0.56f*BikeHeight, 0.3f*BikeWidth,0.1f*BikeWidth), BikeName, MainGUI);
				MainGUI.fontSize=24;
				// 193/255 on every channel gives a light grey for the status line.
				MainGUI.normal.textColor=new Color(193/255f,193/255f,193/255f);
				GUI.Label( new Rect(0.2f*BikeWidth, 0.72f*BikeHeight, 0.3f*BikeWidth,0.1f*BikeWidth), BikeStatus, MainGUI);
		GUI.EndGroup();
		
		// Prev steps GangBike to SuperBike to DirtBike and back to GangBike; the else-if chain
		// makes exactly one step per press.
		if(GUI.Button(new Rect(0.005f*w, 0.5f*h, 0.23f*w, 0.11f*w), string.Empty, PrevBtnStyle)) {
			if(GameControl.PlayerBike == "GangBike") {
				GangBike.SetActive( false);
				SuperBike.SetActive( true);
				GameControl.PlayerBike = "SuperBike";
				BikeName = "Super Bike";
				// The status text is chosen at switch time from the coin count read in Start.
				if(CoinsCollected >= 2000) {
					BikeStatus = "Top Speed 350 km/h";
				} else {
					BikeStatus = "Get 2000 Coins to unlock this Bike";
				}
			} else if(GameControl.PlayerBike == "SuperBike") {
				SuperBike.SetActive( false);
				DirtBike.SetActive( true);
				GameControl.PlayerBike = "DirtBike";
				BikeName = "Dirt Bike";
				if(CoinsCollected >= 1000) {
					BikeStatus = "Top Speed 150 km/h";
				} else {
					BikeStatus = "Get 1000 Coins to unlock this Bike";
				}
			} else if(GameControl.PlayerBike == "DirtBike") {
				DirtBike.SetActive( false);
				GangBike.SetActive( true);
				GameControl.PlayerBike = "GangBike";
				BikeName = "Gang Bike";
				BikeStatus = "Top Speed 180 km/h";
			}
		}
		// Next steps the other way: GangBike to DirtBike to SuperBike to GangBike. Its x is w
		// minus its own width minus 0.001w, which puts it against the right edge.
		if(GUI.Button(new Rect(w-0.23f*w-0.001f*w, 0.5f*h, 0.23f*w, 0.11f*w), string.Empty, NextBtnStyle)) {
			if(GameControl.PlayerBike == "GangBike") {
				GangBike.SetActive( false);
				DirtBike.SetActive( true);
				GameControl.PlayerBike = "DirtBike";
				BikeName = "Dirt Bike";
				if(CoinsCollected >= 1000) {
					BikeStatus = "Top Speed 150 km/h";
				} else {
					BikeStatus = "Get 1000 Coins to unlock this Bike";
				}
			} else if(GameControl.PlayerBike == "DirtBike") {
				DirtBike.SetActive( false);
				SuperBike.SetActive( true);
				GameControl.PlayerBike = "SuperBike";
				BikeName = "Super Bike";
				if(CoinsCollected >= 2000) {
					BikeStatus = "Top Speed 350 km/h";
				} else {
					BikeStatus = "Get 2000 Coins to unlock this Bike";
				}
			} else if(GameControl.PlayerBike == "SuperBike") {
				SuperBike.SetActive( false);
				GangBike.SetActive( true);
				GameControl.PlayerBike = "GangBike";
				BikeName = "Gang Bike";
				BikeStatus = "Top Speed 180 km/h";
			}
		}
		if(GUI.Button(new Rect(0.005f*w, 0.85f*h, 0.23f*w, 0.11f*w), string.Empty, BackBtnStyle)) {
			Application.LoadLevel(0);
		}
		
		// DirtBike needs 1000 coins, SuperBike 2000 and GangBike none; a locked bike shows the
		// lock image instead of a start button.
		if((GameControl.PlayerBike == "DirtBike" &&  CoinsCollected < 1000) || (GameControl.PlayerBike == "SuperBike" &&  CoinsCollected < 2000) ) {
			GUI.DrawTexture(new Rect(0.38f*w, 0.45f*h, 0.3f*w, 0.22f*w), LockedTex);
		} else {
			if(GUI.Button(new Rect(w-0.23f*w-0.001f*w, 0.85f*h, 0.23f*w, 0.11f*w), string.Empty, StartBtnStyle)) {
				// PlayerBike is a static field on GameControl, so the choice is still there after
				// scene 2 loads.
				isLoading=true;
				Application.LoadLevel(2);
			}
		}
		
		if(isLoading) {
			ShowLoading();
		}
	}
	public virtual void ShowLoading()
	{
		GUI.DrawTexture(new Rect(0,0,w, h),LoadingTex);
		// Text colour is not set here, so the label keeps the last colour set on MainGUI during
		// this pass.
		MainGUI.fontSize = 76;
		GUI.Label(new Rect(0.5f*w - 0.3f*w*0.5f, 0.5f*h - 0.1f*w*0.5f, 0.3f*w, 0.1f*w), "Loading...", MainGUI);
	}
	public virtual void Main()
	{
	}
}
