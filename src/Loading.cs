/*
 * Draws a time-driven loading bar with IMGUI. Start sizes the bar from the screen, Update sets
 * progress to a tenth of elapsed game time while showtitle is on, and OnGUI draws it through
 * loadingbar. Once the clamped progress reaches 1, loadingbar clears showtitle and resets
 * progress, which stops both updating and drawing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class Loading : MonoBehaviour {
	private bool loadbar;
	public float progress;
	
	
	public Vector2 pos;
	public Vector2 size;
	public Texture2D progressBarEmpty;
	public Texture2D loadingtexture;
	public Texture2D progressBarFull;
	private float w;
	private float h;
	public bool showtitle=true;
	
	public int counter;
	private AsyncOperation async;
	private bool isLoadingLevel;

	public virtual void Start () {
		progress =0;
		GetComponent<AudioSource>().volume=0.6f;
		showtitle=true;
		loadbar=true;
		w=Screen.width;
		h=Screen.height;
		// The bar sits 30% across and 85% down; on 800x480 that is (240, 408), sized 280x14.4.
		pos=new Vector2(w*0.3f,h*0.85f);
		size=new Vector2(w*0.35f,h*0.03f);
	} 

	public virtual void Update () {
		if(showtitle)
		{
			// Time.time counts from game start, so progress reaches 1 at ten seconds.
			progress=Time.time*0.1f;
		}
	}

	public virtual void OnGUI () {
		if(showtitle)
		{
			loadingbar();	
		}
	}
	public virtual void showgui()
	{
	}

	/// <summary>
	/// Maps a y value from a 480-high layout to the screen: 430 on a 960-pixel screen gives 860.
	/// </summary>
	public virtual int GetHeight(float value){
		float percentChange=value*100/480;
		return (int)(Screen.height * percentChange /100);
	}
	public virtual int GetWidth(float value){
		float percentChange=value*100/800;
		return (int)(Screen.width * percentChange /100);
	}
	public virtual void loadingbar()
	{
		GUI.DrawTexture(new Rect(pos.x,pos.y,size.x,size.y),progressBarEmpty);
		GUI.DrawTexture(new Rect(GetWidth(290),GetHeight(430),GetWidth(200),GetHeight(40)),loadingtexture);
		GUI.DrawTexture(new Rect(pos.x,pos.y,size.x*Mathf.Clamp01(progress),size.y),progressBarFull,ScaleMode.ScaleAndCrop,false,size.x/size.y);
		print("prograssbar..."+Mathf.Clamp01(progress));
		// Clamp01 makes this true for any progress at or above 1.
		if(Mathf.Clamp01(progress)==1)
		{
			showtitle=false;
			progress=0;
		
		}
	}
	
	public virtual IEnumerator Load() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}

	public virtual void showAboutWindow()
	{
	}

	public virtual void Main()
	{
		if(progress==0)
		{
			showtitle=true;
		}
	}
}
