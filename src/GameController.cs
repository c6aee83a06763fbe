/*
 * Runs the gameplay state of one level scene. Start logs the scene's build index to analytics,
 * resets the one-shot flags and PlayerPrefs markers, sets audio from the SoundOn setting and seeds
 * health at 1000. Update plays a random voice line when Bullet raises its hit flag, and toggles
 * pause on Escape. OnGUI redraws each pass, in order: the level-complete panels chosen by
 * LevelSelection flags, the blood overlay, the HUD while unpaused, the pause menu, and the
 * game-over menu once stored health reaches zero. Health shared with other scripts lives in the
 * PlayerPrefs key "pHealth"; currentHealth only mirrors it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameController : MonoBehaviour {
	public float currentHealth;
	
	void Start () {

		// Build indices 2, 3 and 4 are logged as Level1 to Level3, and any other index logs
		// nothing; the instance check skips logging when no analytics object exists.
		if(Application.loadedLevel==2)
		{
			if(GoogleAnalyticsV3.instance)
				GoogleAnalyticsV3.instance.LogScreen("Level1");
		}
		else if(Application.loadedLevel==3)
		{
			
			if(GoogleAnalyticsV3.instance)
			GoogleAnalyticsV3.instance.LogScreen("Level2");
		}
		else if(Application.loadedLevel==4)
		{
	
			if(GoogleAnalyticsV3.instance)
			GoogleAnalyticsV3.instance.LogScreen("Level3");
		}


		// Each of these flags lets its PlayerPrefs marker (Pause, GameOver, LevelClear) be written
		// once and is then cleared, so setting them true here rearms them on every scene load.
		scorebool = true;
		GameOverBool = true;
		PauseBool = true;
		CompleteLevelBool = true;
		// Zeroing the markers here keeps values written during an earlier scene from carrying over
		// into this one.
		PlayerPrefs.SetInt("Pause",0);
		PlayerPrefs.SetInt("GameOver",0);
		PlayerPrefs.SetInt("ClearLevel",0);
		PlayerPrefs.SetInt("LevelClear",0);
		
		if(PlayerPrefs.GetString ("SoundOn")=="True")
			AudioListener.volume=1;
		else
			AudioListener.volume=0;

		// Static fields survive scene loads, so they must be reset here for each level.
		isPlayerDestroyed=false;
		
		// A scene reloaded from the pause or game-over menu would otherwise stay frozen at
		// timeScale 0.
		Time.timeScale=1;

		score = 0;

		bestScore = PlayerPrefs.GetInt("BestScore");

		isPause=false;

		currentHealth = 1000;

	
		// 1000 is full health, and the health bar in OnGUI divides by this same value.
		PlayerPrefs.SetFloat("pHealth",1000);


		btnHealthWidth=(int)(Screen.height*0.332f);

		btnHealthHeight=(int)(Screen.height*0.043f);

		btnHealthX=(int)(Screen.height*0.17f);

		btnHealthY=(int)(Screen.height*0.065f);

	}
	
	
	[System.NonSerialized]
	public static bool isPause;

	private int btnHealthX;

	private int btnHealthY;

	private int btnHealthWidth;

	private int btnHealthHeight;

	[System.NonSerialized]
	public static bool isPlayerDestroyed;
	
	// Update is called once per frame
	void Update () {

		// A downed helicopter or a hit plane raises Bullet.audiobool3; one voice line answers it.
		if(Bullet.audiobool3)
		{
			PlayeHitSound();
			Bullet.audiobool3=false;
		}

		// Escape is ignored once stored health is 0 or below, so the game-over screen cannot be
		// paused over.
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			if(PlayerPrefs.GetFloat("pHealth")<=0){}
			else
			{
				// Unpausing restores volume from SoundOn rather than from a saved level, because
				// no earlier volume is kept.
				isPause=!isPause;
				
				if(isPause)
				{
					// PauseBool is shared with OnGUI, and only the Resume button rearms it, so
					// unpausing with Escape leaves the Pause marker spent.
					if(PauseBool==true)
					{
						PlayerPrefs.SetInt("Pause",1);	
						Debug.Log("The pause ad is here");
						PauseBool=false;

					}

					AudioListener.volume=0;

					PlayerPrefs.SetString("PauseClicked","True");
					Time.timeScale=0;
					audio.enabled=false;
				}

				else
				{
					if(PlayerPrefs.GetString ("SoundOn")=="True")
						AudioListener.volume=1;
					else
						AudioListener.volume=0;

					Time.timeScale=1;
					audio.enabled=true;
				}

			}
		}


	}

	public Texture clockBG;
	
	public Texture BloodTexture;

	public Texture clockFG;

	public Texture texBG;

	public Texture pause;

	public Texture gameOver;

	public Texture SuccessTexture;

	[System.NonSerialized]
	public static int score;

	private int bestScore;

	public GUISkin guiSkin;

	/// <summary>
	/// SH and SW are read at the start of every OnGUI pass, so every menu rectangle scales to the
	/// screen size of that moment.
	/// </summary>
	private float SH;
	
	private float SW;

	[System.NonSerialized]
	public static bool Pause_Ad;
	[System.NonSerialized]
	public static bool Deatth_Ad=true;
	
	public AudioClip hit1EnemyDownSound;
	
	public AudioClip hit2GoodShotCommanderSound;
	
	public AudioClip hit3WellDoneSound;
	
	public AudioClip hit4TheActionsHereSound;
	
	public AudioClip hit5TheyWontGetAwaySound;
	
	public AudioClip PlayerSound;

	public Texture SettingBackground;

	public GameObject Soldier;

	public Texture header;

	public bool GameOverBool;

	public bool PauseBool;

	public bool CompleteLevelBool;
	
	public bool scorebool;

	

	/// <summary>
	/// The blocks below are separate ifs drawn in order, so later panels paint over earlier ones;
	/// for example, if health hits 0 while paused, the game-over panel covers the pause menu.
	/// </summary>
	void  OnGUI () {
	
	
		GUI.skin = guiSkin;
		SH=Screen.height;
		SW=Screen.width;
		// Font size scales with width, so a screen 1920 px wide gives size 48.
		guiSkin.customStyles[0].fontSize=Screen.width/40;
		// These two buttons only draw styles 24 and 25 as fixed panels, and their click results
		// are discarded.
		GUI.Button (new Rect(SW*0.0f,SH*0.12f, SW * 0.2f, SH * 0.06f),string.Empty,guiSkin.customStyles[24]);
		GUI.Button (new Rect(SW*0.0f,SH*0.22f, SW * 0.2f, SH * 0.06f),string.Empty,guiSkin.customStyles[25]);



		// While the flag is set this panel draws on every pass. Clearing scorebool hides the
		// health bar, pause button and score. The buttons load scene 3 (next level), 2 (restart)
		// or 1 (main menu).
		if(LevelSelection.FirstLevelFlag==true)
		{

			scorebool=false;
			if(CompleteLevelBool==true)
			{
				PlayerPrefs.SetInt("LevelClear",1);
				
				Debug.Log("level1 complete ad is here");
				CompleteLevelBool=false;

			}
			GUI.DrawTexture (new Rect(SW*0.0f,SH*0.0f, SW * 1f, SH * 1f),SettingBackground);
			GUI.DrawTexture (new Rect(-SW*0.0125f,SH*0.42f, SW * 0.373f, SH * 0.6f), SuccessTexture);

			
			//LEVEL-2 BUTTON
			if (GUI.Button (new Rect(SW*0.051f,SH*0.59f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[22])) {
				Application.LoadLevel(3);			
			}
			
			//RESTART BUTTON
			if (GUI.Button (new Rect(SW*0.051f,SH*0.66f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[9])) {
				// Time scale, audio and the static pause flag survive LoadLevel, so restart resets
				// them first.
				Time.timeScale=1;
				audio.enabled=true;
				isPause=false;
				Application.LoadLevel(2);
			}
			
			
			//MAIN MENU BUTTON
			if (GUI.Button (new Rect(SW*0.051f,SH*0.73f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[21])) {
				Time.timeScale=1;
				audio.enabled=true;
				Application.LoadLevel(1);
				
			}
	}





// Same panel as level one, with indices shifted: 4 is the next level and 3 restarts.
if(LevelSelection.SecondLevelFlag)
{				
	scorebool=false;
		if(CompleteLevelBool==true)
		{
			PlayerPrefs.SetInt("LevelClear",1);
			
			Debug.Log("level2 complete ad is here");
			CompleteLevelBool=false;
		}

		GUI.DrawTexture (new Rect(SW*0.0f,SH*0.0f, SW * 1.0f, SH * 1.0f),SettingBackground);
		GUI.DrawTexture (new Rect(-SW*0.0125f,SH*0.42f, SW * 0.373f, SH * 0.6f),SuccessTexture);

		//LEVEL-3 BUTTON
		if (GUI.Button (new Rect(SW*0.051f,SH*0.59f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[22])) {

			Application.LoadLevel(4);
		}

		//RESTART BUTTON
		if (GUI.Button (new Rect(SW*0.051f,SH*0.66f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[9])) {
			Time.timeScale=1;
			audio.enabled=true;
			isPause=false;
			Application.LoadLevel(3);
		}


		//MAIN MENU BUTTON
		if (GUI.Button (new Rect(SW*0.051f,SH*0.73f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[21])) {
			Time.timeScale=1;
			audio.enabled=true;
			Application.LoadLevel(1);
			
		}
	}
	

//LEVEL 3 COMPLETE
	if(LevelSelection.ThirdLevelFlag)
	{
		// The last level has no next-level button, so restart and main menu each move up one slot.
		scorebool=false;	
		if(CompleteLevelBool==true)
		{
			PlayerPrefs.SetInt("LevelClear",1);
			
			Debug.Log("level3 complete ad is here");
			CompleteLevelBool=false;
			
		}
		GUI.DrawTexture (new Rect(SW*0.0f,SH*0.0f, SW * 1.0f, SH * 1.0f),SettingBackground);
		GUI.DrawTexture (new Rect(-SW*0.0125f,SH*0.42f, SW * 0.373f, SH * 0.6f),SuccessTexture);
		
		//RESTART BUTTON
		if (GUI.Button (new Rect(SW*0.051f,SH*0.59f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[9])) {
			Time.timeScale=1;
			audio.enabled=true;
			isPause=false;
			Application.LoadLevel(4);
		}
		
		
		//MAIN MENU BUTTON
		if (GUI.Button (new Rect(SW*0.051f,SH*0.66f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[21])) {
			Time.timeScale=1;
			audio.enabled=true;
			Application.LoadLevel(1);
			
		}
		
	}
	


	
	// The overlay draws when either the PlayerSound key is 1 or SoldierAI.bloodbool is set.
	if(PlayerPrefs.GetInt ("PlayerSound")==1 || SoldierAI.bloodbool==true)
	{
		GUI.DrawTexture(new Rect(Screen.width * 0.0f, Screen.height * 0.0f, Screen.width * 1, Screen.height * 1), BloodTexture);
	}

	

		
		if(isPause==false)
	{
			// Once health is 0 the HUD is skipped, leaving the screen to the game-over panel
			// below.
			if(PlayerPrefs.GetFloat("pHealth")<=0){}
		else
		{
			currentHealth=PlayerPrefs.GetFloat("pHealth");
		
		
		if(scorebool==true){
			GUI.DrawTexture(new Rect(Screen.width * 0.01f,Screen.height * 0.003f,Screen.width * 0.85f,Screen.height * 0.05f), clockBG);
			// The bar width scales by health/1000, so at 500 health on a screen 1920 px wide it is
			// 1602.24 × 0.5 ≈ 801 px.
			GUI.DrawTexture (new Rect(Screen.height*0.030f, Screen.height*0.035f, (Screen.width*0.8345f)*(PlayerPrefs.GetFloat("pHealth")/1000),Screen.height * 0.017f),clockFG);
		}
	

			if(scorebool==true)
			{
			//PAUSE BUTTON
				if (GUI.Button (new Rect(Screen.width*0.930f,Screen.height*0.01f, Screen.height * 0.1f, Screen.height * 0.06f),string.Empty,guiSkin.customStyles[10])) {

					PlayerPrefs.SetString("PauseClicked","True");
					isPause = true;

					audio.enabled = false;
					Time.timeScale=0;
					AudioListener.volume = 0;

					print ("pause clicked");

						Pause_Ad=true;
				
				}


			//LABEL FOR SCORE		
				GUI.Label(new Rect(Screen.height*0.220f, Screen.height*0.110f, Screen.height * 0.2f, Screen.height * 0.2f),""+score,guiSkin.customStyles[0]);
				// Best score is read from PlayerPrefs each pass, so it changes only after a game
				// over saves a higher score.
				GUI.Label(new Rect(Screen.height*0.210f, Screen.height*0.215f, Screen.height * 0.2f, Screen.height * 0.2f),""+PlayerPrefs.GetInt("BestScore"),guiSkin.customStyles[0]);
				
			
			}

			
		}
		
	}

	if(isPause==true)
		{





			if(PauseBool==true)
			{
			PlayerPrefs.SetInt("Pause",1);	
			Debug.Log("The pause ad is here");
			PauseBool=false;
				
			}
			//BACKGROUND
			GUI.DrawTexture (new Rect(SW*0.0f,SH*0.0f, SW * 1.0f, SH * 1.0f),SettingBackground);
			GUI.DrawTexture (new Rect(-SW*0.0125f,SH*0.42f, SW * 0.373f, SH * 0.6f),pause);



			//RESUME BUTTON
				if (GUI.Button (new Rect(SW*0.051f,SH*0.59f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[11])) {
					// Resume is the only path that sets PauseBool true again, so a later pause
					// writes the marker anew.
					if(PlayerPrefs.GetString ("SoundOn")=="True")
						AudioListener.volume=1;
					else
						AudioListener.volume=0;
					isPause=false;
				PauseBool=true;
					Time.timeScale=1;
					audio.enabled=true;
				}
				
				//RESTART BUTTON
				if (GUI.Button (new Rect(SW*0.051f,SH*0.66f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[9])) {
					AudioListener.volume=1.0f;
					// Score is static and survives the reload, although Start also zeroes it.
					score = 0;

					Application.LoadLevel(Application.loadedLevel);
					Time.timeScale=1;
					audio.enabled=true;
					isPause=false;
				}
				

				//MAIN MENU BUTTON
				if (GUI.Button (new Rect(SW*0.051f,SH*0.73f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[21])) {
					Time.timeScale=1;
					audio.enabled=true;
					isPause=false;
					Application.LoadLevel(1);
					
				}
	
			}
		
		
		

				
		// This runs on every pass while health is 0 or below, replaying the die animation and
		// reapplying timeScale 0 each time.
		if(PlayerPrefs.GetFloat("pHealth")>0){}
		else
		{
			
			if(GameOverBool==true)
			{
				PlayerPrefs.SetInt("GameOver",1);
				Debug.Log("The gameover ad is here");
				GameOverBool=false;
			}
			AudioListener.volume=0;

			Soldier.animation.Play("soldierDieFront");
			Time.timeScale=0;
			audio.enabled=false;
		
			// Because bestScore is updated together with the saved value, the write and Save
			// happen once, not on every pass.
			if(score>bestScore)
			{
				bestScore = score;
				
				PlayerPrefs.SetInt("BestScore",bestScore);
				
				PlayerPrefs.Save();
				
			}
			
		
			// The flag is public and static, so other classes can read the game-over state.
			isPlayerDestroyed=true;

			//BACKGROUND
			
			GUI.DrawTexture (new Rect(SW*0.0f,SH*0.0f, SW * 1.0f, SH * 1.0f),SettingBackground);
			GUI.DrawTexture (new Rect(-SW*0.0125f,SH*0.42f, SW * 0.373f, SH * 0.6f),gameOver);

			
			
			
			//RESTART BUTTON
			if (GUI.Button (new Rect(SW*0.051f,SH*0.59f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[9])) {
				Time.timeScale=1;
				audio.enabled=true;
				isPause=false;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			
			//MAIN MENU BUTTON
			if (GUI.Button (new Rect(SW*0.051f,SH*0.66f, SW * 0.21f, SH * 0.045f),string.Empty,guiSkin.customStyles[21])) {
				Time.timeScale=1;
				audio.enabled=true;
				Application.LoadLevel(1);
				
			}
		}
		
	
	}

	
	public virtual void  DrawPauseDialog (){
	}

	
	public virtual void  PlayeHitSound (){

		Debug.Log("Inside the playhitsound");
	
		// The integer overload excludes the maximum, so reactionNo is 0 to 4 and each of the five
		// clips has a one-in-five chance.
		int reactionNo = Random.Range (0, 5);
		
		if (reactionNo == 0) {
			audio.PlayOneShot (hit1EnemyDownSound, 1.0f);
		} else if (reactionNo == 1) {
			audio.PlayOneShot (hit2GoodShotCommanderSound, 1.0f);
		} else if (reactionNo == 2) {
			audio.PlayOneShot (hit3WellDoneSound, 1.0f);
		} else if (reactionNo == 3) {
			audio.PlayOneShot (hit4TheActionsHereSound, 1.0f);
		} else {
			audio.PlayOneShot (hit5TheyWontGetAwaySound, 1.0f);
		}
	}

	
	/// <summary>
	/// As an iterator this does nothing unless it is run with StartCoroutine. It starts the large
	/// activity indicator, then yields a zero-second wait.
	/// </summary>
	public virtual IEnumerator  Load (){
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds (0);
	}

	
	public virtual void  Main (){
	}
}
