/*
 * Runs one level's countdown, its end states and its on-screen menus. Update counts timeLeft down
 * while not paused, and at zero OutOfTime ends the round. Level completion through levelcomp and
 * an "Outoftime" PlayerPrefs flag polled in FixedUpdate also end it, each setting setTimer so that
 * Update starts counting toward timerDelay. When that delay passes, Update calls RestartLevel or
 * LoadNewLevel according to restartLevel and nextLevel. OnGUI draws in a fixed 2048 by 1536 layout
 * scaled to the screen: timer and pause controls while playing, and a score panel once the round
 * has ended.
 */
using UnityEngine;

[System.Serializable]
public class game : MonoBehaviour
{
	/// <summary>
	/// Seconds of unpaused time counted toward timerDelay once setTimer is true; it is reset to 0
	/// each time the delay elapses.
	/// </summary>
	private float timer;
	public float timerDelay;
	
	private bool runTimer = true;
	public float timeLeft;
	
	private int min;
	private int sec;
	public bool outOfTime;
	private bool crashed;
	
	private bool cargoLost;
	private GameObject carObject;
	
	[HideInInspector]
	public bool carParked;
	public bool connected;
	private bool help;
	public bool gameover;
	public AudioSource buttonclicksound;
	
	// ************************************** GUI STUFF
	private float originalWidth = 2048f;
    private float originalHeight = 1536f;
	
	public GUIStyle pausebutton;
	public GUIStyle timestyle;
	public GUIStyle playagainbutton;
	public GUIStyle homebutton;
	public GUIStyle Helpstyle;
	public GUIStyle scorestyle;
	public GUIStyle moregamesbutton;
	public bool ispaused;
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int x3;
	public int y3;
	public int x4;
	public int y4;
	public int x5;
	public int y5;
	public int x6;
	public int y6;
	public int x7;
	public int y7;
	public int x8;
	public int y8;
	private Vector3 scale;
	public GameObject accel;
	public GameObject brake;
	public GameObject brake2;
	public bool levelcomplete;
	public Texture2D bgtexture;
		
	public virtual void Awake()
	{
	
	}
	
	public virtual void  Start ()
	{
		ispaused = false;
		gameover = false;
		levelcomplete = false;
		PlayerPrefs.SetInt("runads",1);
	}
	
	public virtual void  Update ()
	{	
		// timer
		if (ispaused == false){
			
		
			// Minutes and seconds are taken before this frame's decrement and truncated, so
			// timeLeft 125.7 gives min 2 and sec 5, displayed as "02:05".
			min = (int)(timeLeft/60);
			sec = (int)(timeLeft%60);
			
			if(runTimer == true)
			{	
				// A decrement can leave timeLeft slightly below zero; the next frame clamps it to
				// 0 and calls OutOfTime, which clears runTimer so this branch stops running.
				if(timeLeft >0)
				{
					timeLeft -= Time.deltaTime;
					
				}
				else
				{
					timeLeft = 0;
					OutOfTime();
				}
			}
			// Only unpaused frames count toward the delay, and restartLevel is checked first, so
			// it takes precedence if nextLevel is also set.
			if(setTimer == true)
			{
				if(timer < timerDelay)
				{
					timer+= Time.deltaTime;
				}
				else
				{
					timer = 0;
					if(restartLevel == true)
						RestartLevel();
					else if(nextLevel == true)
						LoadNewLevel();
				}
			}
		}
		
	}
	

	public virtual void  OutOfTime ()
	{
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		gameover = true;
		accel.SetActive(false);
		brake.SetActive(false);
		brake2.SetActive(false);
		PlayerPrefs.SetInt("runads",1);
		
	}
	
	private bool restartLevel = false;
	
	/// <summary>
	/// Freezes the countdown and arms the delayed LoadNewLevel call in Update.
	/// </summary>
	public virtual void  NextLevel ()
	{
		nextLevel = true;
		setTimer = true;
		runTimer = false;
	}
	
	public virtual void  RestartLevel ()
	{
	}
	
	private bool nextLevel=false;
	
	public virtual void  LoadNewLevel ()
	{
		Application.LoadLevel(0);
	}
	
	
	private bool setTimer = false;
	
	/// <summary>
	/// Polls a flag that is set outside this class, then puts it back to 0 so the branch runs once
	/// for each time the flag is set; setting crashed makes OnGUI show the end panel.
	/// </summary>
	public virtual void  FixedUpdate ()
	{
		if(PlayerPrefs.GetInt("Outoftime") == 1)
		{
			gameover=true;
			crashed = true;
			setTimer = true;
			runTimer = false;
			accel.SetActive(false);
			brake.SetActive(false);
			brake2.SetActive(false);
			PlayerPrefs.SetInt("Outoftime",0);
		}
		
	}
	
	/// <summary>
	/// Hides the driving controls and sets levelcomplete, which swaps the HUD for the
	/// level-complete panel in OnGUI.
	/// </summary>
	public virtual void  levelcomp ()
	{
		setTimer = true;
		runTimer = false;
		accel.SetActive(false);
		brake.SetActive(false);
		levelcomplete = true;
		brake2.SetActive(false);
		PlayerPrefs.SetInt("runads",1);

		
	}
	
	public virtual void OnGUI(){
		// The ratio maps reference coordinates to the screen; on a 1024 by 768 screen the scale is
		// 0.5, so the timer label at x 1816 is drawn at 908.
		scale.x= Screen.width/originalWidth;
		scale.y= Screen.height/originalHeight;
		scale.z=1;		
		// The previous matrix is restored at the end of OnGUI so that later GUI drawing is not
		// scaled.
		var svMat= GUI.matrix;		
		GUI.matrix= Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		

		GUI.depth = -1;
			
		// The timer and pause button are shown only while the round is still in play.
		if(gameover==false && levelcomplete==false)
		{	
			GUI.Label(new Rect(1816, 15, 100, 100), FormatTime(), timestyle);
			if(GUI.Button (new Rect(-3, 7, 165, 204), "", pausebutton))
			{
				if(ispaused)
				{
					ispaused= false;
					// Time.timeScale is global, so the paused home button below sets it back too.
					Time.timeScale=1;
				}
				
				else{
					ispaused=true;	
					Time.timeScale=0;	
				}
			}
			
			if(ispaused){
				if(GUI.Button (new Rect(originalWidth - 767, originalHeight - 567, 223, 239), "", homebutton)){
					Time.timeScale=1;
					Application.LoadLevel(0);}
				if(GUI.Button (new Rect(originalWidth - 1226, originalHeight - 606, 333, 348), "", moregamesbutton)){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
				}
			}
		
		}

		// The "Times Up" panel is shown both on timeout and when crashed was set from the
		// PlayerPrefs flag; the two scores are read from PlayerPrefs every frame.
		if(outOfTime == true || crashed == true){
			GUI.DrawTexture(new Rect(0,0, originalWidth, originalHeight), bgtexture);
			GUI.Label(new Rect(originalWidth - 1177, originalHeight - 1315, 408, 278), "Times Up", scorestyle);
			GUI.Label(new Rect(originalWidth - 1725, originalHeight - 1094, 408, 278), "Current Score :", scorestyle);
			GUI.Label(new Rect(originalWidth - 626 , originalHeight - 1094, 408, 278), ""+PlayerPrefs.GetInt("Scorex"), scorestyle);
			GUI.Label(new Rect(originalWidth - 626 , originalHeight - 875, 408, 278), ""+PlayerPrefs.GetInt("Scoret"), scorestyle);
			GUI.Label(new Rect(originalWidth - 1725, originalHeight - 875, 408, 278), "Total Score :", scorestyle);
			

			if(GUI.Button (new Rect(originalWidth - 1591, originalHeight - 565, 238, 230), "", playagainbutton))
			{
				// The "Restart" flag tells the reloaded scene that this is a replay after running
				// out of time or a crash; the level-complete replay below does not set it.
				PlayerPrefs.SetInt("Restart",1);
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button (new Rect(originalWidth - 767, originalHeight - 567, 223, 239), "", homebutton)){
					Application.LoadLevel(0);}
				if(GUI.Button (new Rect(originalWidth - 1226, originalHeight - 606, 333, 348), "", moregamesbutton)){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
				}
		}
		
		// Same layout as the timeout panel, except that replaying here does not set "Restart".
		if(levelcomplete == true){
			GUI.DrawTexture(new Rect(0,0, originalWidth, originalHeight), bgtexture);
			GUI.Label(new Rect(originalWidth - 1576, originalHeight - 1315, 408, 278), "Great Level Complete", scorestyle);
			GUI.Label(new Rect(originalWidth - 1725, originalHeight - 1094, 408, 278), "Current Score :", scorestyle);
			GUI.Label(new Rect(originalWidth - 626 , originalHeight - 1094, 408, 278), ""+PlayerPrefs.GetInt("Scorex"), scorestyle);
			GUI.Label(new Rect(originalWidth - 626 , originalHeight - 875, 408, 278), ""+PlayerPrefs.GetInt("Scoret"), scorestyle);
			GUI.Label(new Rect(originalWidth - 1725, originalHeight - 875, 408, 278), "Total Score :", scorestyle);
			
			if(GUI.Button (new Rect(originalWidth - 1591, originalHeight - 565, 238, 230), "", playagainbutton))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button (new Rect(originalWidth - 767, originalHeight - 567, 223, 239), "", homebutton)){
					Application.LoadLevel(0);
					}
			if(GUI.Button (new Rect(originalWidth - 1162, originalHeight - 556, 219, 230), "", moregamesbutton)){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
			}
		}
			
		GUI.matrix = svMat;
			
	}
	
	/// <summary>
	/// Pads minutes and seconds to two digits each, so min 3 and sec 7 give "03:07" and min 12 and
	/// sec 45 give "12:45".
	/// </summary>
	public virtual string FormatTime()
	{
		string str = null;
		if(min<10)
			 str = "0"+min.ToString()+":";
		else
			 str = min.ToString()+":";
			 
		if(sec<10)
			str = str + "0"+sec.ToString();
		else 
			str = str + sec.ToString();
		
		return str;
		}
	
}
