/*
 * Runs the in-game overlay of a bike game with Unity's immediate-mode GUI and turns touch and
 * Escape input into shared game state. Each frame, OnGUI draws, in this order and as its flags
 * allow, the quit-confirmation box, the game-over dialog, the pause dialog, the HUD and the
 * loading screen. Update checks touches against the boost and brake rectangles, writes
 * GameControl.isBoosted, GameControl Speed and GameGUI.isBreaked, and toggles pause on Escape.
 * When GameControl reports a crash, Update starts BikeCrashed, which waits for the rider's ragdoll
 * to settle or for time to run out, then freezes time and raises the game-over dialog. Start
 * caches the screen size, the player bike, textures and layout rectangles that the other methods
 * rely on, while the coroutines post forms to a remote score service and keep results in
 * PlayerPrefs.
 */
using System;
using System.Xml;
using UnityEngine;

[Serializable]
public class GameGUI : MonoBehaviour
{
	public GUIStyle MainGUI;

	/// <summary>
	/// Screen width captured once in Start; nearly every HUD and dialog rectangle is a fraction of
	/// w or h.
	/// </summary>
	private int w;

	private int h;

	/// <summary>
	/// Player bike found by the name in GameControl.PlayerBike; its Rigidbody speed drives the
	/// needle and is overwritten when a touch ends.
	/// </summary>
	private GameObject target;

	private string PlayerName;

	private GameObject Ragdoll;

	/// <summary>
	/// Raised by BikeCrashed, and by CreatePlayer on a duplicate name; while set, OnGUI hides the
	/// HUD and draws the game-over dialog.
	/// </summary>
	private bool ShowDialog;

	/// <summary>
	/// Set every frame the game-over dialog is drawn; while true, Update ignores Escape as a pause
	/// toggle.
	/// </summary>
	private bool MainDialog;

	[NonSerialized]
	public static bool PauseDialog;

	private bool ShowHUD;

	private bool isLoading;

	private string lblString;

	private int currentSpeed;

	private Texture LoadingTex;

	private Texture PauseDlgTex;

	private Texture GameOverDlgTex;

	private Texture NameDlgTex;

	public GUIStyle ResumeBtnStyle;

	public GUIStyle MenuBtnStyle;

	public GUIStyle RestartBtnStyle;

	public GUIStyle SubmitBtnStyle;

	public GUIStyle NameTfStyle;

	public GUIStyle PauseBtnStyle;

	public GUIStyle CameraBtnStyle;

	public Texture BoostBtnTex;

	public Texture BreakBtnTex;

	private Texture SpeedMeterNeedle;

	private Texture SpeedMeterBackground;

	private Texture SpeedMeterHarley;

	private Texture SpeedMeterCowboy;

	private Texture SpeedMeterHeavy;

	private Texture HudBg1;

	private Texture HudBg2;

	public Rect BoostBtnRect;

	public Rect BreakBtnRect;

	public Rect BarFrameRect;

	public Rect BarInnerRect;

	public Texture BoostBtnSelectedTex;

	public Texture BreakBtnSelectedTex;

	public Texture BoostBarFrameTex;

	public Texture BoostBarRedTex;

	public Texture BoostBarBrownTex;

	public Texture BoostBarGreenTex;

	public bool isDeathAds;

	public bool ischartboostads;

	public GameObject mainCamera;

	public CameraSmoothFollow cameraScript;

	/// <summary>
	/// Time of the first BikeCrashed call, kept because CrashTimeNoted stops later calls from
	/// overwriting it; used for the 10-second cutoff.
	/// </summary>
	private float StartTime;

	private bool CrashTimeNoted;

	[NonSerialized]
	public static bool isBreaked;

	/// <summary>
	/// Equals 1 while the quit-confirmation box is drawn; set by Escape on the game-over dialog and
	/// reset to 0 by the No button.
	/// </summary>
	public int count;

	public GUIStyle skin;

	public GUIStyle noButtonStyle;

	public GUIStyle yesButtonStyle;

	private LTRect exitDialogRect;

	private LTRect noButtonRect;

	private LTRect yesButtonRect;

	private bool ExitDialog;

	private bool showBanner;

	private bool showDeathBanner;

	/// <summary>
	/// Colour stage of the boost bar: 0 green, 1 brown, 2 red; advances each time the bar fills and
	/// returns to 0 when boost ends.
	/// </summary>
	public int BoostBarCount;

	public float t;

	/// <summary>
	/// Current filled height of the boost bar in pixels, grown by 1.9 on each SetHUD call while
	/// boosting.
	/// </summary>
	public float ww;

	public GameGUI()
	{
		this.PlayerName = "Player 1";
		this.ShowHUD = true;
		this.lblString = "Enter Name";
		this.isDeathAds = true;
		this.ischartboostads = true;
		this.showBanner = true;
		this.showDeathBanner = true;
	}

	public virtual void Start()
	{
		// Pause and game-over set timeScale to 0, so normal time is restored when this component
		// starts.
		Time.timeScale = 1f;
		this.w = Screen.width;
		this.h = Screen.height;
		this.target = GameObject.Find(GameControl.PlayerBike);
		this.SpeedMeterNeedle = (Resources.Load("Needle") as Texture);
		this.SpeedMeterHarley = (Resources.Load("SpeedMeterHarley") as Texture);
		this.SpeedMeterCowboy = (Resources.Load("SpeedMeterCowboy") as Texture);
		this.SpeedMeterHeavy = (Resources.Load("SpeedMeterHeavy") as Texture);
		// Picks the speedometer face by bike name; any other name leaves SpeedMeterBackground
		// null.
		if (GameControl.PlayerBike == "GangBike")
		{
			this.SpeedMeterBackground = this.SpeedMeterHarley;
		}
		else if (GameControl.PlayerBike == "SuperBike")
		{
			this.SpeedMeterBackground = this.SpeedMeterHeavy;
		}
		else if (GameControl.PlayerBike == "DirtBike")
		{
			this.SpeedMeterBackground = this.SpeedMeterCowboy;
		}
		this.HudBg1 = (Resources.Load("HUD1") as Texture);
		this.HudBg2 = (Resources.Load("HUD2") as Texture);
		this.PauseBtnStyle.normal.background = (Resources.Load("Pause") as Texture2D);
		this.PauseBtnStyle.hover.background = (Resources.Load("PauseSelected") as Texture2D);
		this.PauseBtnStyle.active.background = (Resources.Load("PauseSelected") as Texture2D);
		this.CameraBtnStyle.normal.background = (Resources.Load("Camera") as Texture2D);
		this.CameraBtnStyle.hover.background = (Resources.Load("CameraSelected") as Texture2D);
		this.CameraBtnStyle.active.background = (Resources.Load("CameraSelected") as Texture2D);
		this.LoadingTex = (Resources.Load("LoadingBg") as Texture);
		this.PauseDlgTex = (Resources.Load("PauseDlgBg") as Texture);
		this.GameOverDlgTex = (Resources.Load("GameOverBg") as Texture);
		this.NameDlgTex = (Resources.Load("PopupNameBg") as Texture);
		this.ResumeBtnStyle.normal.background = (Resources.Load("ResumeOff") as Texture2D);
		this.ResumeBtnStyle.hover.background = (Resources.Load("ResumeOn") as Texture2D);
		this.ResumeBtnStyle.active.background = (Resources.Load("ResumeOn") as Texture2D);
		this.MenuBtnStyle.normal.background = (Resources.Load("MenuOff") as Texture2D);
		this.MenuBtnStyle.hover.background = (Resources.Load("MenuOn") as Texture2D);
		this.MenuBtnStyle.active.background = (Resources.Load("MenuOn") as Texture2D);
		this.RestartBtnStyle.normal.background = (Resources.Load("RestartOff") as Texture2D);
		this.RestartBtnStyle.hover.background = (Resources.Load("RestartOn") as Texture2D);
		this.RestartBtnStyle.active.background = (Resources.Load("RestartOn") as Texture2D);
		this.SubmitBtnStyle.normal.background = (Resources.Load("SubmitOff") as Texture2D);
		this.SubmitBtnStyle.hover.background = (Resources.Load("SubmitOn") as Texture2D);
		this.SubmitBtnStyle.active.background = (Resources.Load("SubmitOn") as Texture2D);
		this.NameTfStyle.normal.background = (Resources.Load("TextBg") as Texture2D);
		// GUI coordinates start at the top-left, and the buttons are sized from width so they stay
		// square; on 1280x720 the boost button sits at (1024, 468) and is 230.4 pixels wide.
		this.BoostBtnRect = new Rect(0.8f * this.w, 0.65f * this.h, 0.18f * this.w, 0.18f * this.w);
		this.BreakBtnRect = new Rect(0.05f * this.w, 0.7f * this.h, 0.18f * this.w, 0.18f * this.w);
		this.BarFrameRect = new Rect(0.8f * this.w, 0.65f * this.h, 0.1f * this.w, 0.4f * this.w);
		this.BarInnerRect = new Rect(0.8f * this.w, 0.65f * this.h, 0.2f * this.w, 0.2f * this.w);
		this.BoostBtnTex = (Resources.Load("Boost") as Texture);
		this.BoostBtnSelectedTex = (Resources.Load("BoostPressed") as Texture);
		this.BreakBtnTex = (Resources.Load("Break") as Texture);
		this.BreakBtnSelectedTex = (Resources.Load("BreakPressed") as Texture);
		this.BoostBarFrameTex = (Resources.Load("BarFrame") as Texture);
		this.BoostBarRedTex = (Resources.Load("BarRed") as Texture);
		this.BoostBarBrownTex = (Resources.Load("BarBrown") as Texture);
		this.BoostBarGreenTex = (Resources.Load("barGreen") as Texture);
		this.mainCamera = GameObject.Find("Camera");
		this.cameraScript = (CameraSmoothFollow)this.mainCamera.transform.GetComponent("CameraSmoothFollow");
		this.count = 0;
		this.skin.normal.background = (Resources.Load("exitDialog") as Texture2D);
		this.noButtonStyle.normal.background = (Resources.Load("btnNo") as Texture2D);
		this.noButtonStyle.active.background = (Resources.Load("btnNoPressed") as Texture2D);
		this.yesButtonStyle.normal.background = (Resources.Load("btnYes") as Texture2D);
		this.yesButtonStyle.active.background = (Resources.Load("btnYesPressed") as Texture2D);
		// Centred box 70% wide and 60% high; on 1280x720 this is x=192, y=144, 896x432. The Yes
		// and No buttons below share a y position and sit 0.26w apart.
		this.exitDialogRect = new LTRect(this.w * 0.5f - this.w * 0.7f * 0.5f, this.h * 0.5f - this.h * 0.6f * 0.5f, this.w * 0.7f, this.h * 0.6f);
		this.yesButtonRect = new LTRect(this.w * 0.5f - this.w * 0.125f + this.w * 0.07f, this.h * 0.5f - this.h * 0.1f + this.w * 0.1f, this.w * 0.1f, this.w * 0.1f);
		this.noButtonRect = new LTRect(this.w * 0.5f - this.w * 0.125f + this.w * 0.33f, this.h * 0.5f - this.h * 0.1f + this.w * 0.1f, this.w * 0.1f, this.w * 0.1f);
	}

	public virtual void Update()
	{
		// A new BikeCrashed coroutine starts on every frame the crash flag is set; CrashTimeNoted
		// keeps the first start time.
		if (GameControl.GetInstance().isCrashed)
		{
			StartCoroutine(BikeCrashed());
		}
		// Speed magnitude, truncated to an int, sets the needle angle in SetHUD.
		this.currentSpeed = (int)this.target.GetComponent<Rigidbody>().velocity.magnitude;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				// Touch positions have a bottom-left origin while GUI rects use top-left, so y is
				// flipped; on a 720-high screen a touch at y=100 becomes 620.
				Vector2 touchPoint = new Vector2(touch.position.x, Screen.height - touch.position.y);
				// The boost rectangle is tested first, so a touch inside both rectangles only
				// boosts, and a held brake blocks boosting.
				if (this.BoostBtnRect.Contains(touchPoint) && !GameGUI.isBreaked)
				{
					GameControl.isBoosted = true;
					GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
				}
				else if (this.BreakBtnRect.Contains(touchPoint))
				{
					GameGUI.isBreaked = true;
					GameControl.GetInstance().Speed = 0;
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// On release, Speed returns to 80 and a small z velocity is set: +1 after braking,
				// -1 after boosting. Any ended or cancelled touch then clears both flags.
				if (GameGUI.isBreaked)
				{
					GameControl.GetInstance().Speed = 80;
					this.target.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 1f);
				}
				else if (GameControl.isBoosted)
				{
					GameControl.GetInstance().Speed = 80;
					this.target.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -1f);
				}
				GameGUI.isBreaked = false;
				GameControl.isBoosted = false;
			}
		}
		// Escape toggles pause only while the game-over dialog is not up; audio resumes only if
		// GameControl's VolumeOn is set.
		if (Input.GetKeyDown(KeyCode.Escape) && !this.MainDialog)
		{
			if (!GameGUI.PauseDialog)
			{
				AudioListener.pause = true;
				GameGUI.PauseDialog = true;
				this.ShowHUD = false;
				Time.timeScale = 0f;
			}
			else
			{
				Time.timeScale = 1f;
				GameGUI.PauseDialog = false;
				this.showBanner = true;
				this.ShowHUD = true;
				if (GameControl.GetInstance().VolumeOn)
				{
					AudioListener.pause = false;
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator BikeCrashed()
	{
		if (!CrashTimeNoted)
		{
			StartTime = Time.time;
			CrashTimeNoted = true;
		}
		// Calls before the ragdoll is found only look up its hips by a bike-specific path; later
		// calls check its velocity.
		if (Ragdoll == null)
		{
			if (GameControl.PlayerBike == "GangBike")
			{
				Ragdoll = GameObject.Find("OutLawBikerRagdoll(Clone)/outlawbiker_character_Hips");
			}
			else if (GameControl.PlayerBike == "SuperBike")
			{
				Ragdoll = GameObject.Find("SuperRiderRagdoll(Clone)/skeleton_Biker_Character_Reference/skeleton_Biker_Character_Hips");
			}
			else if (GameControl.PlayerBike == "DirtBike")
			{
				Ragdoll = GameObject.Find("CowboyRagdoll(Clone)/cowboy_character_Reference/cowboy_character_Hips");
			}
		}
		else
		{
			// Once the hips move slower than 1 unit per second, the dialog appears after a
			// 2-second wait in scaled time.
			if (Ragdoll.transform.GetComponent<Rigidbody>().velocity.magnitude < 1)
			{
				if (Ragdoll.transform.GetComponent<Rigidbody>().velocity.magnitude < 1)
				{
					yield return new WaitForSeconds(2);
					Time.timeScale = 0f;
					this.ShowDialog = true;
					AudioListener.pause = true;
				}
			}
			else
			{
				// While the ragdoll keeps moving, the dialog is forced only after more than 10
				// seconds since the first crash call.
				if (Ragdoll.transform.GetComponent<Rigidbody>().velocity.magnitude < 1 || Time.time - StartTime <= 10)
				{
					yield break;
				}
				Time.timeScale = 0f;
				this.ShowDialog = true;
				AudioListener.pause = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		// The quit box is drawn first; while ExitDialog is set, the return below keeps every other
		// layer from being drawn.
		if (this.count == 1)
		{
			GUI.Box(this.exitDialogRect.rect, string.Empty, this.skin);
			if (GUI.Button(this.yesButtonRect.rect, string.Empty, this.yesButtonStyle))
			{
				Application.Quit();
			}
			if (GUI.Button(this.noButtonRect.rect, string.Empty, this.noButtonStyle))
			{
				this.count = 0;
				this.ExitDialog = false;
			}
		}
		if (this.ExitDialog)
		{
			return;
		}
		if (this.ShowDialog)
		{
			this.ShowHUD = false;
			int bestScore = 0;
			int score = GameControl.score;
			// On the first run there is no stored best yet. The current score is stored and
			// bestScore stays 0, so the current score is shown as the top score.
			if (PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY))
			{
				bestScore = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
			}
			else
			{
				PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, GameControl.score);
				PlayerPrefs.Save();
			}
			this.MainDialog = true;
			if (this.MainDialog)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					this.count = 1;
					this.ExitDialog = true;
				}
				// A higher current score replaces the stored personal best.
				if (bestScore < score)
				{
					PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, score);
				}
				string coinsText = "Coins Collected : " + GameControl.coins;
				string scoreText = "Current Score : " + score;
				// The shown top score is the larger of the stored best and the current score.
				string topScoreText = "Your's Top Score : " + ((bestScore > score) ? bestScore : score);
				// Filled by GetBestScore; PlayerPrefs.GetInt returns 0 when it has never been
				// stored.
				string overallTopScoreText = "Over All Top Score : " + PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY);
				// The height comes from width, like the pause dialog; on 1280x720 the dialog is
				// 896x512 at (192, 104).
				Rect dialogRect = new Rect(this.w * 0.5f - this.w * 0.7f * 0.5f, this.h * 0.5f - this.w * 0.4f * 0.5f, this.w * 0.7f, this.w * 0.4f);
				this.MainGUI.normal.textColor = Color.white;
				this.MainGUI.fontSize = (int)(Screen.width * 0.032f);
				GUI.BeginGroup(dialogRect);
				int dialogWidth = (int)dialogRect.width;
				int dialogHeight = (int)dialogRect.height;
				GUI.DrawTexture(new Rect(0f, 0f, dialogWidth, dialogHeight), this.GameOverDlgTex);
				GUI.Label(new Rect(dialogWidth * 0.45f, dialogHeight * 0.2f, dialogWidth * 0.2f, dialogWidth * 0.1f), coinsText, this.MainGUI);
				GUI.Label(new Rect(dialogWidth * 0.45f, dialogHeight * 0.32f, dialogWidth * 0.2f, dialogWidth * 0.1f), scoreText, this.MainGUI);
				GUI.Label(new Rect(dialogWidth * 0.45f, dialogHeight * 0.44f, dialogWidth * 0.2f, dialogWidth * 0.1f), topScoreText, this.MainGUI);
				// Menu loads scene 0 and Restart loads scene 1; both restore timeScale so the next
				// scene is not frozen, and both add this run's coins before resetting the game
				// data.
				if (GUI.Button(new Rect(dialogWidth * 0.45f, dialogHeight * 0.74f, dialogWidth * 0.2f, dialogWidth * 0.08f), string.Empty, this.MenuBtnStyle))
				{
					Time.timeScale = 1f;
					this.ShowDialog = false;
					this.MainDialog = false;
					this.showDeathBanner = true;
					this.isLoading = true;
					this.SaveCoins();
					GameControl.GetInstance().ResetGameData();
					Application.LoadLevel(0);
				}
				if (GUI.Button(new Rect(dialogWidth * 0.78f, dialogHeight * 0.74f, dialogWidth * 0.2f, dialogWidth * 0.08f), string.Empty, this.RestartBtnStyle))
				{
					Time.timeScale = 1f;
					this.ShowDialog = false;
					this.MainDialog = false;
					this.showDeathBanner = true;
					this.isLoading = true;
					this.SaveCoins();
					GameControl.GetInstance().ResetGameData();
					Application.LoadLevel(1);
				}
				GUI.EndGroup();
			}
		}
		if (GameGUI.PauseDialog)
		{
			// Uses the same centred rectangle as the game-over dialog, with the buttons stacked at
			// 12%, 40% and 68% of its height.
			Rect pauseRect = new Rect(this.w * 0.5f - this.w * 0.7f * 0.5f, this.h * 0.5f - this.w * 0.4f * 0.5f, this.w * 0.7f, this.w * 0.4f);
			GUI.BeginGroup(pauseRect);
			int pauseWidth = (int)pauseRect.width;
			int pauseHeight = (int)pauseRect.height;
			GUI.DrawTexture(new Rect(0f, 0f, pauseWidth, pauseHeight), this.PauseDlgTex);
			if (GUI.Button(new Rect(pauseWidth * 0.5f, pauseHeight * 0.12f, pauseWidth * 0.3f, pauseWidth * 0.1f), string.Empty, this.ResumeBtnStyle))
			{
				Time.timeScale = 1f;
				GameGUI.PauseDialog = false;
				this.showBanner = true;
				this.ShowHUD = true;
				if (GameControl.GetInstance().VolumeOn)
				{
					AudioListener.pause = false;
				}
			}
			if (GUI.Button(new Rect(pauseWidth * 0.5f, pauseHeight * 0.4f, pauseWidth * 0.3f, pauseWidth * 0.1f), string.Empty, this.MenuBtnStyle))
			{
				Time.timeScale = 1f;
				GameGUI.PauseDialog = false;
				this.showBanner = true;
				this.isLoading = true;
				GameControl.GetInstance().ResetGameData();
				Application.LoadLevel(0);
			}
			if (GUI.Button(new Rect(pauseWidth * 0.5f, pauseHeight * 0.68f, pauseWidth * 0.3f, pauseWidth * 0.1f), string.Empty, this.RestartBtnStyle))
			{
				GameGUI.PauseDialog = false;
				this.showBanner = true;
				this.isLoading = true;
				Time.timeScale = 1f;
				GameControl.GetInstance().ResetGameData();
				Application.LoadLevel(1);
			}
			GUI.EndGroup();
		}
		if (this.ShowHUD)
		{
			this.SetHUD();
		}
		// Drawn last, so the loading screen covers every other layer on frames after a scene load
		// was requested.
		if (this.isLoading)
		{
			this.ShowLoading();
		}
	}

	public virtual void SaveCoins()
	{
		// Adds this run's coins to the stored total, which reads as 0 when absent; for example 40
		// stored plus 12 collected saves 52.
		int totalCoins = GameControl.coins + PlayerPrefs.GetInt(GameControl.COINS_KEY);
		PlayerPrefs.SetInt(GameControl.COINS_KEY, totalCoins);
		PlayerPrefs.Save();
	}

	public virtual void SetHUD()
	{
		bool isBoosted = GameControl.isBoosted;
		this.MainGUI.fontSize = (int)(Screen.width * 0.03f);
		this.MainGUI.normal.textColor = Color.black;
		GUI.DrawTexture(new Rect(0f, 0f, 0.18f * this.w, 0.1f * this.h), this.HudBg1);
		GUI.DrawTexture(new Rect(0.82f * this.w, 0f, 0.18f * this.w, 0.1f * this.h), this.HudBg2);
		GUI.Label(new Rect(0.08f * this.w, 0.015f * this.h, 0.2f * this.w, 0.12f * this.h), string.Empty + GameControl.score, this.MainGUI);
		GUI.Label(new Rect(0.92f * this.w, 0.015f * this.h, 0.2f * this.w, 0.12f * this.h), string.Empty + GameControl.coins, this.MainGUI);
		// Does the same as pausing with Escape: mutes audio, hides the HUD and freezes time.
		if (GUI.Button(new Rect(0f, 0.3f * this.h + 0.295f * this.h, 0.07f * this.w, 0.07f * this.w), string.Empty, this.PauseBtnStyle))
		{
			AudioListener.pause = true;
			GameGUI.PauseDialog = true;
			this.ShowHUD = false;
			Time.timeScale = 0f;
		}
		if (GUI.Button(new Rect(0f, 0.1f * this.h, 0.08f * this.w, 0.08f * this.w), string.Empty, this.CameraBtnStyle))
		{
			// Cycles the camera height 5 → 14 → 3.5 → 5 by exact float comparison, so any other
			// height does nothing; presses during a crash are ignored.
			if (this.cameraScript.height == 5f && !GameControl.GetInstance().isCrashed)
			{
				this.cameraScript.height = 14f;
				this.cameraScript.distance = 10f;
			}
			else if (this.cameraScript.height == 14f && !GameControl.GetInstance().isCrashed)
			{
				this.cameraScript.height = 3.5f;
				this.cameraScript.distance = -0.6f;
				this.cameraScript.TransformPosZ = 50f;
			}
			else if (this.cameraScript.height == 3.5f && !GameControl.GetInstance().isCrashed)
			{
				this.cameraScript.height = 5f;
				this.cameraScript.distance = 10f;
				this.cameraScript.TransformPosZ = 0f;
			}
		}
		if (isBoosted)
		{
			GUI.DrawTexture(this.BoostBtnRect, this.BoostBtnSelectedTex);
		}
		else
		{
			GUI.DrawTexture(this.BoostBtnRect, this.BoostBtnTex);
		}
		if (GameGUI.isBreaked)
		{
			GUI.DrawTexture(this.BreakBtnRect, this.BreakBtnSelectedTex);
		}
		else
		{
			GUI.DrawTexture(this.BreakBtnRect, this.BreakBtnTex);
		}
		// Full bar height is 29.5% of the screen height, which is 212 pixels on a 720-high screen,
		// or about 112 calls at 1.9 each per colour stage.
		int barHeight = (int)(0.295f * this.h);
		Texture texture = null;
		// The bar grows upward from its bottom edge at 0.54h. When it overflows, stages 0 and 1
		// restart empty in the next colour, and stage 2 is clamped to barHeight, so the red bar
		// stays full.
		if (isBoosted && !(barHeight < this.ww))
		{
			if (this.BoostBarCount == 0)
			{
				texture = this.BoostBarGreenTex;
			}
			else if (this.BoostBarCount == 1)
			{
				texture = this.BoostBarBrownTex;
			}
			else if (this.BoostBarCount == 2)
			{
				texture = this.BoostBarRedTex;
			}
			this.ww += 1.9f;
			GUI.DrawTexture(new Rect(0.024f * this.w, 0.25f * this.h + 0.29f * this.h - (this.ww - 0.5f), 0.025f * this.w, this.ww), texture);
			if (barHeight < this.ww)
			{
				if (this.BoostBarCount < 2)
				{
					this.ww = 0f;
					this.BoostBarCount++;
				}
				else if (barHeight <= this.ww)
				{
					this.ww = barHeight;
				}
			}
		}
		else
		{
			// When not boosting, the bar and its stage reset and a full green bar is drawn.
			this.ww = 0f;
			this.BoostBarCount = 0;
			texture = this.BoostBarGreenTex;
			GUI.DrawTexture(new Rect(0.024f * this.w, 0.25f * this.h, 0.025f * this.w, 0.29f * this.h), this.BoostBarGreenTex);
		}
		GUI.DrawTexture(new Rect(0.02f * this.w, 0.245f * this.h, 0.035f * this.w, 0.3f * this.h), this.BoostBarFrameTex);
		Rect speedMeterRect = new Rect(0.78f * this.w, 0.2f * this.h, 0.2f * this.w, 0.2f * this.w);
		GUI.BeginGroup(speedMeterRect);
		GUI.DrawTexture(new Rect(0f, 0f, 0.2f * this.w, 0.2f * this.w), this.SpeedMeterBackground);
		// The needle is centred horizontally in the dial, with its pivot near the needle's bottom
		// end.
		float needleX = 0.2f * this.w / 2f - 0.015f * this.w / 2f;
		float needleY = 0.2f * this.w / 4.7f;
		Rect position = new Rect(needleX, needleY, 0.015f * this.w, 0.06f * this.w);
		Vector2 pivotPoint = new Vector2(needleX + 0.015f * this.w / 2f, needleY + 0.06f * this.w - 0.015f * this.w / 4f);
		Matrix4x4 matrix = GUI.matrix;
		// Angle is speed × 1.5 − 120 degrees, so 0 points at −120°, 80 points straight up and 160
		// points at +120°. GUI.matrix is saved and restored so the rotation only affects the
		// needle.
		GUIUtility.RotateAroundPivot(this.currentSpeed * 1.5f - 120f, pivotPoint);
		GUI.DrawTexture(position, this.SpeedMeterNeedle);
		GUI.matrix = matrix;
		GUI.EndGroup();
	}

	public virtual void ShowLoading()
	{
		GUI.DrawTexture(new Rect(0f, 0f, this.w, this.h), this.LoadingTex);
		this.MainGUI.fontSize = (int)(Screen.width * 0.075f);
		this.MainGUI.normal.textColor = Color.white;
		// Centred label 30% of the width wide; the font scales with the screen width.
		GUI.Label(new Rect(this.w * 0.5f - this.w * 0.3f * 0.5f, this.h * 0.5f - this.w * 0.1f * 0.5f, this.w * 0.3f, this.w * 0.1f), "Loading...", this.MainGUI);
	}

	/// <summary>
	/// Registers PName with the score service. On a duplicate-name error it reopens the dialog with
	/// a message and ignores any other error text; on success it stores the PlayerName field and
	/// marks the player as existing.
	/// </summary>
	public virtual System.Collections.IEnumerator CreatePlayer(string PName)
	{
		string uri = "https://api.scoreoid.com/v1/createPlayer";
		WWWForm form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", PName);
		form.AddField("score", GameControl.score);
		form.AddField("unique_id", "2");
		WWW www = new WWW(uri, form);
		yield return www;
		if (www.error == null)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// Clearing the resolver stops the parser from loading external entities or DTDs
			// referenced by the response.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(www.text);
			XmlNodeList errors = xmlDocument.GetElementsByTagName("error");
			if (errors.Count > 0)
			{
				string innerText = errors[0].InnerText;
				if (innerText.Equals("A player with that username already exists"))
				{
					ShowDialog = true;
					lblString = PName + " already exists enter another name.";
				}
			}
			else
			{
				Debug.Log("Request Completed!: " + www.text);
				PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, PlayerName);
				PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 1);
				PlayerPrefs.Save();
				MainDialog = true;
			}
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	/// <summary>
	/// Posts the current score under PName and only logs the result.
	/// </summary>
	public virtual System.Collections.IEnumerator SendScore(string PName)
	{
		Debug.Log("Sending Score");
		string uri = "https://api.scoreoid.com/v1/createScore";
		WWWForm form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", PName);
		form.AddField("score", GameControl.score);
		WWW www = new WWW(uri, form);
		yield return www;
		if (www.error == null)
		{
			Debug.Log("request completed!: " + www.text);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	/// <summary>
	/// Requests a fixed username and only logs the response.
	/// </summary>
	public virtual System.Collections.IEnumerator GetPlayer()
	{
		string uri = "https://api.scoreoid.com/v1/getPlayer";
		WWWForm form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("username", "DefaultPlayer");
		WWW www = new WWW(uri, form);
		yield return www;
		if (www.error == null)
		{
			Debug.Log("request completed!: " + www.text);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	/// <summary>
	/// Asks for the single highest score and stores its player and value under the keys the
	/// game-over dialog reads; int.Parse throws if the score attribute is not a number.
	/// </summary>
	public virtual System.Collections.IEnumerator GetBestScore()
	{
		string uri = "https://api.scoreoid.com/v1/getBestScores";
		WWWForm form = new WWWForm();
		form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
		form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
		form.AddField("response", "xml");
		form.AddField("order_by", "score");
		form.AddField("limit", "1");
		WWW www = new WWW(uri, form);
		yield return www;
		if (www.error == null)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(www.text);
			string bestPlayer = xmlDocument.GetElementsByTagName("player")[0].Attributes.GetNamedItem("username").Value;
			int bestScore = int.Parse(xmlDocument.GetElementsByTagName("score")[0].Attributes.GetNamedItem("score").Value);
			PlayerPrefs.SetString(GameControl.GAME_BESTSCORED_PLAYER_KEY, bestPlayer);
			PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, bestScore);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	public virtual bool CheckInternet()
	{
		return Network.player.ipAddress.ToString() != "0.0.0.0";
	}
}
