/*
 * Runs the main menu through IMGUI. Start loads textures from Resources into the button styles and
 * sizes every rectangle as a fraction of the screen, and OnGUI draws the title, the sound toggle
 * and the play and more-apps buttons each frame. Escape in Update raises an exit dialog whose yes
 * button quits and whose no button closes it; while it is up, the rest of the menu is not drawn.
 * Tapping the title area opens the about screen until its back button is pressed. Play calls
 * PlayGame one second later, which sets the loading flag and loads scene 1.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuScript : MonoBehaviour {
	//local Data
	private int w,h;
	private Texture AboutTex,TitleTex,LoadingTex;
	private bool isLoading;
	private bool showAbout;
	
	//GUI elements
	public GUIStyle MainGUI,BackButtonStyle, PlayBtnStyle, MoreAppsStyle, SoundBtnStyle;
	private bool firstStart=true;
	
	// UI Response.
	private LTRect AboutWindowRect, LevelButton, SoundBtnRect, TileBtnRect, PlayBtnRect, MoreAppsBtnRect, TitleTexRect;
	
	/// <summary>
	/// Holds 1 while the exit dialog is shown; Update sets it on Escape and the no button sets it
	/// back to 0.
	/// </summary>
	public int count;
	public GUIStyle skin,noButtonStyle,yesButtonStyle;
	
	private LTRect exitDialogRect, noButtonRect, yesButtonRect;
	private bool ExitDialog;
	
	 private Texture SoundOn;
	 private Texture SoundOff;
	 public bool sound;
	 public AudioClip ClickSound;

	public virtual void Awake()
	{
	}
	public virtual void Start () {
		
		w = Screen.width;
		h = Screen.height; 
		sound=true;
		ExitDialog=false;
		AboutTex=Resources.Load("aboutus") as Texture;
		TitleTex=Resources.Load("Title") as Texture;
		LoadingTex=Resources.Load("LoadingBg") as Texture;
		SoundOn=Resources.Load("btnSound") as Texture;
		SoundOff=Resources.Load("btnSoundPressed") as Texture;
		
		
		// Buttons style
		BackButtonStyle.normal.background = Resources.Load("BackOff") as Texture2D;
		BackButtonStyle.hover.background = Resources.Load("BackOn") as Texture2D;
		BackButtonStyle.active.background = Resources.Load("BackOn") as Texture2D;
		
		PlayBtnStyle.normal.background = Resources.Load("btnPlay") as Texture2D;
		PlayBtnStyle.hover.background = Resources.Load("btnPlayPressed") as Texture2D;
		PlayBtnStyle.active.background = Resources.Load("btnPlayPressed") as Texture2D;
		
		MoreAppsStyle.normal.background = Resources.Load("btnMoreApps") as Texture2D;
		MoreAppsStyle.hover.background = Resources.Load("btnMoreAppsPressed") as Texture2D;
		MoreAppsStyle.active.background = Resources.Load("btnMoreAppsPressed") as Texture2D;

		SoundBtnStyle.normal.background = Resources.Load("btnSound") as Texture2D;
		
		
		// UI Response
		AboutWindowRect = new LTRect(0,0,w,h);
		LevelButton = new LTRect(-0.3f * w, 0.05f*h, 0.4f*w, 1*h);//level info
		// Width and height both use w, so the button stays square on any aspect ratio.
		SoundBtnRect = new LTRect(0.06f*w, 0.15f*h, 0.07f*w, 0.07f*w);//main sound button
		TileBtnRect = new LTRect(0, 0.05f*h, 0.9f*w, 0.3f*h);//title button
		PlayBtnRect = new LTRect(0.02f*w, 0.84f*h, 0.18f*w, 0.05f*w);// play Button
		MoreAppsBtnRect = new LTRect(0.8f*w, 0.84f*h, 0.18f*w, 0.05f*w);//moreApps Button
		TitleTexRect = new LTRect(0.36f*w, 0.16f*h, 0.35f*w, 0.14f*w);//title
		
		count =0;
		skin.normal.background=Resources.Load("exitDialog")as Texture2D;
		noButtonStyle.normal.background=Resources.Load("btnNo")as Texture2D;
		noButtonStyle.active.background=Resources.Load("btnNoPressed")as Texture2D;
		yesButtonStyle.normal.background=Resources.Load("btnYes")as Texture2D;
		yesButtonStyle.active.background=Resources.Load("btnYesPressed")as Texture2D;
		
		// Centres a 0.7w by 0.6h box: left = 0.5w - 0.35w = 0.15w, top = 0.2h; on 800x480 that is
		// (120, 96), sized 560x288.
		exitDialogRect=new LTRect(0.5f*w-0.7f*w*0.5f,0.5f*h-0.6f*h*0.5f,0.7f*w,0.6f*h);
		// The yes button lands at 0.445w and the no button at 0.705w, on the same row.
		yesButtonRect=new LTRect(0.5f*w-0.125f*w+0.07f*w,0.5f*h-0.1f*h+0.1f*w,0.1f*w,0.1f*w);
		noButtonRect=new LTRect(0.5f*w-0.125f*w+0.33f*w,0.5f*h-0.1f*h+0.1f*w,0.1f*w,0.1f*w);
	}
	
	public virtual void Update () {
		if (Input.GetKeyDown(KeyCode.Escape )){
			count =1;
			ExitDialog  = true;	
		}
	}
	public virtual void OnGUI () {
		if (count == 1){
			GUI.Box(exitDialogRect.rect,string.Empty,skin);
			if (GUI.Button(yesButtonRect.rect,string.Empty,yesButtonStyle))
				Application.Quit();
			if (GUI.Button(noButtonRect.rect,string.Empty,noButtonStyle)){
				count = 0;
				ExitDialog=false;				
			}
		}
		// count and ExitDialog are set and cleared together, so pressing no lets the menu draw
		// again in the same pass.
		if (ExitDialog) return;
		GUI.DrawTexture(TitleTexRect.rect, TitleTex);
		MapMenu();
		// An invisible button (GUIStyle.none) over the title strip opens the about screen.
		if(GUI.Button(TileBtnRect.rect, string.Empty, GUIStyle.none))
			showAbout = true;
		// The about and loading screens are drawn after the menu, so they cover it.
		if(showAbout) {
			ShowAboutWindow();
		}
		if(isLoading) {
			ShowLoading();
		}
	}
	
	public virtual void MapMenu()
	{
		// Toggle returns the new state each frame, and the branch below reapplies it to the button
		// texture, the GameControl volume flag and AudioListener.pause on every frame, not only on
		// change.
		sound=GUI.Toggle(SoundBtnRect.rect,sound,string.Empty,SoundBtnStyle);
		if (sound){
			SoundBtnStyle.normal.background=(Texture2D)SoundOn;
			GameControl.GetInstance().VolumeOn=true;
			AudioListener.pause = false;
		}
		else{
			SoundBtnStyle.normal.background=(Texture2D)SoundOff;
			GameControl.GetInstance().VolumeOn=false;
			AudioListener.pause = true;
		}
		Color guiColor = GUI.color;
		guiColor.a=1.0f;
		GUI.color=guiColor;
		// Play Button
		if(GUI.Button(PlayBtnRect.rect, string.Empty, PlayBtnStyle)) {
			// Invoke calls PlayGame by name after one second; each press within that second
			// schedules another call.
			Invoke("PlayGame", 1.0f);
		}
		// MoreApps Button
		if(GUI.Button(MoreAppsBtnRect.rect, string.Empty, MoreAppsStyle)) {
		// Opens an external store page.
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
	}

	public virtual void ShowAboutWindow()
	{
		// Coordinates inside the group are relative to its corner; because AboutWindowRect starts
		// at 0,0 they match screen coordinates.
		GUI.BeginGroup(AboutWindowRect.rect);
			GUI.DrawTexture(AboutWindowRect.rect, AboutTex);
			if(GUI.Button(new Rect(0.05f*w, 0.91f*h, 0.18f*w, 0.06f*w), string.Empty, BackButtonStyle)) {
				showAbout = false;
			}
		GUI.EndGroup();
	}
	
	public virtual void ShowLoading()
	{
		GUI.DrawTexture(new Rect(0,0,w, h),LoadingTex);
		// The font size and colour are written into the shared MainGUI style, so they stay set for
		// any later use of it.
		MainGUI.fontSize = 76;
		MainGUI.normal.textColor = Color.white;
		GUI.Label(new Rect(0.5f*w - 0.3f*w*0.5f, 0.5f*h - 0.1f*w*0.5f, 0.3f*w, 0.1f*w), "Loading...", MainGUI);
	}
	
	public virtual void PlayGame()
	{
		// The flag is set first so OnGUI can draw the loading overlay; scene 1 is selected by
		// build index.
		isLoading=true;
		Application.LoadLevel(1);
	}
	
	public virtual void Main()
	{
	}
}
