/*
 * Runs a two-lane stop-and-go driving round: each lane's road and traffic rotate until its press
 * handler holds the lane, and randomly drawn red or green signals decide whether holding is
 * allowed. Update moves the lanes, adds distance, shows power-ups at distance milestones and turns
 * held-at-green lanes into crashes, all through per-lane flags that the press and release handlers
 * also set. Crashes go through Game_OverFun and crashLifeOverFun to a retry panel or a final
 * game-over page. From there useFuel_Fun or a finished rewarded video continues the run through
 * restart_Fun, and retryFun starts a fresh run from zero distance and score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System;


public class MainScript : MonoBehaviour {

	/// <summary>
	/// Rotating road and traffic objects per lane, plus crash and police animators driven through
	/// integer parameters; an animator parameter of 0 is the idle state, and a crash sets 1.
	/// </summary>
	public GameObject leftRotObj;
	public GameObject leftTraffic;
	public GameObject rightRotObj;
	public GameObject rightTraffic;
	public Animator leftCrash;
	public Animator rightCrash;
	public Animator leftPolice;
	public Animator rightPolice;
	
	public float leftFirstSignalCount,leftSecondSignalcount;
	public int  leftDelayCount;
	public int ranSecondleftCount,ranFirstleftCount;

	public float rightFirstSignalCount,rightSecondSignalcount;
	public int  rightDelayCount;
	public int ranSecondrightCount,ranFirstrightCount;
	
	/// <summary>
	/// Per-lane state shared by Update, the press and release handlers and the coroutines: Hold
	/// means the lane is pressed, LaneGameOver freezes the lane, and redhitted/greenhitted record
	/// which signal the lane is at; GameOver stops the whole round.
	/// </summary>
	public bool nextLeftRound,nextRightround,nextSecondLeftround,nextSecondrightround,leftHold,rightHold,leftGameOver,rightGameOver,GameOver,leftredhitted,leftgreenhitted,rightredhitted,rightgreenhitted;
	
	public int ScoreNum;
	public float DistNum;
	public Text Scr_Text,dist_text,gover_Best_ScrTxt,pause_Best_ScrTxt,pause_Cur_ScrTxt,Gover_text;

	public int Scr_Value;
	/// <summary>
	/// Filled by the signal draw methods; each draw adds eight more entries and reads only index 0.
	/// </summary>
	public List<int> randomfirstleftNumbers = new List<int>();
	public List<int> randomsecondleftNumbers = new List<int>();
	public List<int> randomfirstrightNumbers = new List<int>();
	public List<int> randomsecondrightNumbers = new List<int>();

	public GameObject[] leftFirstSignal;
	public GameObject[] leftSecondSignal;
	public GameObject[] rightFirstSignal;
	public GameObject[] rightSecondSignal;

	public GameObject ui_script;
	private UIScript UI_Script;

	/// <summary>
	/// Only indices 0 to 2 are used: the three power-ups revealed at 100, 300 and 400 m past
	/// double_Num.
	/// </summary>
	public GameObject[] powerUps;
	public int powerUpNum;
	public List<int> powerUpRandomNumbers = new List<int>();

	public GameObject fuel_icon;
	public Text fuel_text;
	public int fuel_Count;
    public int player_fuelCount;
	public bool Nos_hitted;
	public bool Fuel_hitted;

	public bool allgreen_hitted,coinpack_hitted;
	/// <summary>
	/// Start of the current power-up cycle in metres; it advances by 500 only once the 500 m mark
	/// is passed with Nos_hitted set.
	/// </summary>
	public int double_Num;

	public GameObject retryPanel,skip_Popup;
    public bool videoplayed;

	public GameObject life_Popup;
    /// <summary>
    /// Fuel cans one continue costs; useFuel_Fun doubles it after each use.
    /// </summary>
    public int life_double;
	public Text fuel_useTxt;
	public Button video_btn;

	public GameObject leftTap,rightTap;
	public int sound_Status;

	public GameObject ExitPanel;
	public GameObject instPanel;

	public bool Game_Start;

	public GameObject Loader;
	public Transform LoadingBar;

	[SerializeField]
	public 	float currentVal;
	[SerializeField]
	public float speed;

	public bool Loading;

	public GameObject powerUpsRot;
	public bool powerRotStart;

	// Use this for initialization
	void Start () {

		// UI_Script must resolve here before any other member runs, because the handlers, Update
		// and the crash paths all reach buttons, sounds and the camera through it.
		UI_Script = ui_script.GetComponent<UIScript>();
		UI_Script.pauseBut.SetActive(false);

		leftHold = false;
		// Both lanes start frozen, so nothing moves until a release handler clears leftGameOver or
		// rightGameOver.
		leftGameOver = true;
		nextSecondLeftround = false;
		leftredhitted = false;
		leftCrash.SetInteger ("leftInt", 0);
		leftPolice.SetInteger ("policeInt", 0);
		ranFirstleftCount = 0;
		leftFirstSignalCount = 0;
		leftSecondSignalcount = 0;
		ranSecondleftCount = 0;
		leftDelayCount = 0;
		leftPolice.gameObject.SetActive (false);

		firstleft_random_numbers ();
		secondleft_random_numbers ();

		rightHold = false;
		rightGameOver = true;
		nextSecondrightround = false;
		rightredhitted = false;
		rightCrash.SetInteger ("rightInt", 0);
		rightPolice.SetInteger ("policeInt", 0);
		ranFirstrightCount = 0;
		rightFirstSignalCount = 0;
		rightSecondSignalcount = 0;
		ranSecondrightCount = 0;
		rightDelayCount = 0;
		rightPolice.gameObject.SetActive (false);
		firstright_random_numbers ();
		secondright_random_numbers ();

		// Stored best score, shown on the pause and game-over pages; this class reads it but does
		// not write it.
		Scr_Value = PlayerPrefs.GetInt ("score_value");

		Scr_Text.text = "Score      : " + ScoreNum;
		dist_text.text = "Distance : " + Mathf.Round (DistNum) +"m";

		pause_Best_ScrTxt.text = "Best Score : " +Scr_Value;
		gover_Best_ScrTxt.text = "Best Score : " +Scr_Value;
		pause_Cur_ScrTxt.text = "Current Score : " +ScoreNum;
		Gover_text.text = string.Empty;

		for (int i = 0; i < 3; i++) {
			powerUps [i].SetActive (false);
		}
        player_fuelCount = PlayerPrefs.GetInt("player_fuelCount");
		double_Num = 0;
		fuel_text.text = player_fuelCount.ToString();

		retryPanel.SetActive (false);
		skip_Popup.SetActive (false);

		life_Popup.SetActive (false);

		// The stored continue cost is read and then reset to 1 and saved, so every scene start
		// begins with one-can continues.
		life_double = PlayerPrefs.GetInt("life_double");
        life_double = 1;
        PlayerPrefs.SetInt("life_double", life_double);

        print(player_fuelCount);

        videoplayed = false;

		leftTap.SetActive (false);
		rightTap.SetActive (false);
		ExitPanel.SetActive (false);

		Game_Start = false;

		instPanel.SetActive (false);

		Loading = false;
		speed = 0.5f;
		Loader.SetActive (false);

		powerRotStart = false;
	}

	void Awake () {
		// Lets both lanes be held with separate fingers at once.
		Input.multiTouchEnabled = true;
	}

	/// <summary>
	/// Press on the left lane: it is ignored while the round or the lane is stopped or already
	/// held. At a red signal the hold is allowed; otherwise the lane freezes and Game_OverFun
	/// starts its 0.3 s check.
	/// </summary>
	public void OnleftMouseDown()
	{
		if (!GameOver && !leftGameOver && !leftHold) {
			leftHold = true;
			if (!leftredhitted) {
				leftGameOver = true;

				StartCoroutine (Game_OverFun ());
			}
		}
	}
	public void OnrightMouseDown()
	{
		if (!GameOver && !rightGameOver && !rightHold) {
			rightHold = true;
			if (!rightredhitted) {
				rightGameOver = true;

				StartCoroutine (Game_OverFun ());
			}
		}
	}
	/// <summary>
	/// Releasing clears the hold and unfreezes the lane; a release inside Game_OverFun's 0.3 s wait
	/// means its check finds leftHold false, so a short tap off a red signal does not crash.
	/// </summary>
	public void OnleftMouseUp()
	{
		if (!GameOver) {
			leftHold = false;
			leftGameOver = false;
			leftDelayCount = 0;
		}
	}
	public void OnrightMouseUp()
	{
		if (!GameOver) {
			rightHold = false;
			rightGameOver = false;
			rightDelayCount = 0;
		}
	}
	// Update is called once per frame
	void Update () {

		// The continue-with-fuel button is usable only while the stored cans cover the current
		// cost, for example 3 cans against a cost of 4 disables it.
		if (player_fuelCount >= life_double) {
            UI_Script.useFuelBtn.interactable = true;
			fuel_useTxt.text = "Fuel Can X " + life_double;
		} else {
            UI_Script.useFuelBtn.interactable = false;
		}

		// Escape stops the round and both lanes and opens the exit panel; GameOver stays set until
		// restart_Fun or retryFun clears it.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameOver = true;
			leftHold = false;
			rightHold = false;
			leftGameOver = true;
			rightGameOver = true;

			if (Game_Start) {
				leftHold = false;
				rightHold = false;
				leftGameOver = true;
				rightGameOver = true;
			}
			ExitPanel.SetActive (true);
		}

		if (!GameOver) {
			// Distance and power-ups advance while at least one lane is unfrozen and not held.
			if (!leftHold && !leftGameOver || !rightHold && !rightGameOver) {

				if (DistNum >= 0) {
					// 0.8 × 10 gives 8 metres per second of play, so the first power-up at 100 m
					// appears after about 12.5 s.
					DistNum += 0.8f*Time.deltaTime * 10;
					dist_text.text = "Distance : " + Mathf.Round (DistNum) +"m";
				}
				if (powerRotStart) {
					powerUpsRot.transform.Rotate (Vector3.right * Time.deltaTime * 100);
				}
				if (Loading) {
					// The loader bar drains only while a boost (Nos_hitted or allgreen_hitted) is
					// active and currentVal is below 100; otherwise the bar is refilled, hidden
					// and the power-up spin stops.
					if ((Nos_hitted || allgreen_hitted) && currentVal < 100) {
						currentVal += speed * Time.deltaTime;
						LoadingBar.GetComponent<Image> ().fillAmount -=  currentVal / 100;
					} else {
						speed = 0;
						currentVal = 0;
						Loading = false;
						LoadingBar.GetComponent<Image> ().fillAmount = 1;
						Loader.SetActive (false);
						powerRotStart = false;
						powerUpsRot.transform.rotation = new Quaternion(0,0,0,0);
					}

				}

				// Milestones are relative to double_Num: with double_Num at 500, power-ups appear
				// at 600, 800 and 900 m, allgreen_hitted clears at 700 m and the cycle resets at
				// 1000 m.
				if (DistNum >= double_Num + 100) {
					powerRotStart = true;
					powerUps [0].SetActive (true);
				}

				if(DistNum >= double_Num + 200 && allgreen_hitted == true) {
					allgreen_hitted = false;
				}

				if (DistNum >= double_Num + 300) {
					powerRotStart = true;
					powerUps [1].SetActive (true);
				}

				if (DistNum >= double_Num + 400) {
					powerRotStart = true;
					powerUps [2].SetActive (true);
				}

				// Resetting the cycle hides all three power-ups again and restores their renderers
				// and colliders, then moves the milestones 500 m further on.
				if (DistNum >= double_Num + 500 && Nos_hitted) {
					Nos_hitted = false;
					for (int i = 0; i < 3; i++) {
						powerUps [i].SetActive (false);
						powerUps [i].GetComponent<MeshRenderer>().enabled = true;
						powerUps [i].GetComponent<BoxCollider>().enabled = true;
					}
					double_Num += 500;
				}
			}

			if (!leftGameOver) {
				if (!leftHold) {
					if(Nos_hitted){
						// A boost makes an unheld lane spin at 150 degrees per second instead of
						// 100.
						leftRotObj.transform.Rotate (Vector3.right * Time.deltaTime * 150);
					}else{
						leftRotObj.transform.Rotate (Vector3.right * Time.deltaTime * 100);
					}

				}
				if (!leftHold) {
					if(Nos_hitted){
						leftTraffic.transform.Rotate (Vector3.right * Time.deltaTime * 150);
					}else{
						leftTraffic.transform.Rotate (Vector3.right * Time.deltaTime * 100);
					}
				}
				// Holding at red starts nextleftSignalFun every frame; only the first to end its 1 s
				// wait turns the lane's signals green and sets nextLeftRound, so the rest do nothing.
				if (leftHold && leftredhitted && !leftGameOver) {
					nextLeftRound = false;
					StartCoroutine (nextleftSignalFun ());

				}
				// Holding a lane whose signal is green crashes it after five consecutive frames,
				// about 0.08 s at 60 fps; leftDelayCount resets on release.
				if (leftHold && leftgreenhitted && !leftGameOver && !leftredhitted) {
					leftDelayCount++;
					if (leftDelayCount >= 5) {
						leftDelayCount = 0;
						leftGameOver = true;
						StartCoroutine (Game_OverFun ());
					}
				} 
			}
			if (!rightGameOver) {
				if (!rightHold) {
					if(Nos_hitted){
						rightRotObj.transform.Rotate (Vector3.right * Time.deltaTime * 150);
					}else{
						rightRotObj.transform.Rotate (Vector3.right * Time.deltaTime * 100);
					}
				}
				if (!rightHold) {
					if(Nos_hitted){
						rightTraffic.transform.Rotate (Vector3.right * Time.deltaTime * 150);
					}else{
						rightTraffic.transform.Rotate (Vector3.right * Time.deltaTime * 100);
					}
				}
				// Holding at red starts nextrightSignalFun every frame; only the first to end its
				// 1 s wait turns this lane green and sets nextRightround, so the later ones do
				// nothing.
				if (rightHold && rightredhitted && !rightGameOver) {
					nextRightround = false;
					StartCoroutine (nextrightSignalFun ());

				}
				if (rightHold && rightgreenhitted && !rightGameOver && !rightredhitted) {
					rightDelayCount++;
					if (rightDelayCount >= 5) {
						rightDelayCount = 0;
						rightGameOver = true;
						StartCoroutine (Game_OverFun ());
					}
				} 
			}
		}
	}

	/// <summary>
	/// Same draw as the signal methods: each value 0 to 7 is inserted at a random index up to its
	/// own value, and index 0 is read, which gives each of the eight values a 1 in 8 chance.
	/// </summary>
	public void powerUp_Random() {
		for (int i = 0;i < 8; i++ ) {
			powerUpRandomNumbers.Insert(UnityEngine.Random.Range(0,i + 1),i);
		}
		for (int n = 0; n < 1; n++) {
			powerUpNum = powerUpRandomNumbers [0];
		}
	}

	IEnumerator nextleftSignalFun () {
		// nextLeftRound is cleared by Update only while the lane is held at red, so after a
		// release the next red hold must wait a full second again before the signals change.
		if (!nextLeftRound) {
			yield return new WaitForSeconds (1f);

			// Rechecks the hold after the wait: a release during the second leaves the signals red
			// and the lane state unchanged.
			if (leftHold && !nextLeftRound) {
				leftDelayCount = 0;
				leftredhitted = false;
				// Marking the lane green means that holding on afterwards enters Update's
				// five-frame crash count.
				leftgreenhitted = true;

				nextLeftRound = true;
				for (int i = 0; i < 3; i++) {
					leftFirstSignal [i].GetComponent<Renderer> ().material.color = Color.green;
					leftSecondSignal [i].GetComponent<Renderer> ().material.color = Color.green;
				}
			}
		}
	}

	IEnumerator nextrightSignalFun () {
		if (!nextRightround) {
			yield return new WaitForSeconds (1f);
			if (rightHold && !nextRightround) {
				rightDelayCount = 0;
				rightredhitted = false;
				rightgreenhitted = true;

				nextRightround = true;
				for (int i = 0; i < 3; i++) {
					rightFirstSignal [i].GetComponent<Renderer> ().material.color = Color.green;
					rightSecondSignal [i].GetComponent<Renderer> ().material.color = Color.green;
				}
			}
		}
	}

	/// <summary>
	/// Draws the first left signal colour: 1, 2, 4 and 6 give red and 0, 3, 5 and 7 give green, so
	/// with the uniform draw each colour has an even chance; nothing is drawn once GameOver is set.
	/// </summary>
	public void firstleft_random_numbers() {
		if (!GameOver) {
			for (int i = 0;i < 8; i++ ) {
				// For i = 0 the only index is 0, so index 0 always holds a value from this call,
				// one of 0 to 7, and one of the two colour branches always applies.
				randomfirstleftNumbers.Insert(UnityEngine.Random.Range(0,i + 1),i);
			}
			for (int n = 0; n < 1; n++) {
				ranFirstleftCount = randomfirstleftNumbers [0];
			}
			if (ranFirstleftCount == 2 || ranFirstleftCount == 4 || ranFirstleftCount == 6 || ranFirstleftCount == 1) {
				for (int i = 0; i < 3; i++) {
					leftFirstSignal [i].GetComponent<Renderer> ().material.color = Color.red;
				}
			} else if (ranFirstleftCount == 0 || ranFirstleftCount == 3 || ranFirstleftCount == 5 || ranFirstleftCount == 7) {
				for (int i = 0; i < 3; i++) {
					leftFirstSignal [i].GetComponent<Renderer> ().material.color = Color.green;
				}
			}
		}
	}
	/// <summary>
	/// Second left signal: 0, 3, 5 and 7 give red and 1, 2, 4 and 6 give green, the opposite of the
	/// first left mapping.
	/// </summary>
	public void secondleft_random_numbers() {
		if (!GameOver) {
			for (int i = 0;i < 8; i++ ) {
				randomsecondleftNumbers.Insert(UnityEngine.Random.Range(0,i + 1),i);
			}
			for (int n = 0; n < 1; n++) {
				ranSecondleftCount = randomsecondleftNumbers [0];
			}
			if (ranSecondleftCount == 0 || ranSecondleftCount == 3 || ranSecondleftCount == 5 || ranSecondleftCount == 7) {
				for (int i = 0; i < 3; i++) {
					leftSecondSignal [i].GetComponent<Renderer> ().material.color = Color.red;
				}
			} else if (ranSecondleftCount == 2 || ranSecondleftCount == 4 || ranSecondleftCount == 6 || ranSecondleftCount == 1) {
				for (int i = 0; i < 3; i++) {
					leftSecondSignal [i].GetComponent<Renderer> ().material.color = Color.green;
				}
			}
		}
	}

	/// <summary>
	/// First right signal: 1, 2, 4 and 6 give green and 0, 3, 5 and 7 give red, the opposite of the
	/// first left mapping.
	/// </summary>
	public void firstright_random_numbers() {
		if (!GameOver) {
			for (int i = 0;i < 8; i++ ) {
				randomfirstrightNumbers.Insert(UnityEngine.Random.Range(0,i + 1),i);
			}
			for (int n = 0; n < 1; n++) {
				ranFirstrightCount = randomfirstrightNumbers [0];
			}
			if (ranFirstrightCount == 2 || ranFirstrightCount == 4 || ranFirstrightCount == 6 || ranFirstrightCount == 1) {
				for (int i = 0; i < 3; i++) {
					rightFirstSignal [i].GetComponent<Renderer> ().material.color = Color.green;
				}
			} else if (ranFirstrightCount == 0 || ranFirstrightCount == 3 || ranFirstrightCount == 5 || ranFirstrightCount == 7) {
				for (int i = 0; i < 3; i++) {
					rightFirstSignal [i].GetComponent<Renderer> ().material.color = Color.red;
				}
			}
		}
	}
	/// <summary>
	/// The second right signal uses the opposite mapping to the first right signal.
	/// </summary>
	public void secondright_random_numbers() {
		if (!GameOver) {
			for (int i = 0;i < 8; i++ ) {
				randomsecondrightNumbers.Insert(UnityEngine.Random.Range(0,i + 1),i);
			}
			for (int n = 0; n < 1; n++) {
				ranSecondrightCount = randomsecondrightNumbers [0];
			}
			if (ranSecondrightCount == 0 || ranSecondrightCount == 3 || ranSecondrightCount == 5 || ranSecondrightCount == 7) {
				for (int i = 0; i < 3; i++) {
					rightSecondSignal [i].GetComponent<Renderer> ().material.color = Color.red;
				}
			} else if (ranSecondrightCount == 2 || ranSecondrightCount == 4 || ranSecondrightCount == 6 || ranSecondrightCount == 1) {
				for (int i = 0; i < 3; i++) {
					rightSecondSignal [i].GetComponent<Renderer> ().material.color = Color.green;
				}
			}
		}
	}

	/// <summary>
	/// Confirms a crash after 0.3 s: the left lane is checked before the right, and a lane crashes
	/// only if it is still frozen and still held. Nothing happens if the round has already ended.
	/// </summary>
	public IEnumerator Game_OverFun() {
		if (!GameOver) {
			yield return new WaitForSeconds (0.3f);
			if (leftGameOver == true && leftHold == true) {
				// Setting GameOver first stops Update and the handlers, so a second pending
				// Game_OverFun for the other lane exits at its own GameOver check.
				GameOver = true;
				leftHold = false;

				Game_Start = false;

				UI_Script.pauseBut.SetActive(false);

				leftCrash.SetInteger ("leftInt", 1);
				AudioSource bgAudio = UI_Script.bg_Sound.GetComponent<AudioSource>();
				bgAudio.Stop();
				AudioSource crashaudio  = UI_Script.crash_Sound.GetComponent<AudioSource>();
				crashaudio.Play();
				// The 1 s wait lets the crash animation and sound play before the retry or
				// game-over panel appears.
				yield return new WaitForSeconds (1f);
				crashLifeOverFun();
				yield break;
			} else if (rightGameOver == true && rightHold == true) {
				GameOver = true;
				rightHold = false;

				Game_Start = false;

				UI_Script.pauseBut.SetActive(false);

				rightCrash.SetInteger ("rightInt", 1);
				AudioSource bgAudio = UI_Script.bg_Sound.GetComponent<AudioSource>();
				bgAudio.Stop();
				AudioSource crashaudio  = UI_Script.crash_Sound.GetComponent<AudioSource>();
				crashaudio.Play();
				yield return new WaitForSeconds (1f);
				crashLifeOverFun();
				yield break;
			}
			// Reached only when the player let go in time; it refreshes the fuel button as Update
			// does.
			if (player_fuelCount >= life_double) {
                UI_Script.useFuelBtn.interactable = true;
				fuel_useTxt.text = "Fuel Can X " + life_double; 
			} else {
                UI_Script.useFuelBtn.interactable = false;
			}
		}
	}
	/// <summary>
	/// Ends the round at once, then after 1 s shows the same retry or game-over choice as a crash,
	/// with "Busted!!!" as the retry text.
	/// </summary>
	public IEnumerator police_CaughtFun() {
		if (!GameOver) {
			GameOver = true;
			leftHold = false;
			rightHold = false;

			Game_Start = false;

			UI_Script.pauseBut.SetActive(false);

			yield return new WaitForSeconds (1f);
            print("player_fuelCount" + videoplayed);
			if (videoplayed && player_fuelCount <= 0) {
				Gover_text.text = "GameOver!!!";
                UI_Script.goverPage.SetActive(true);
				gover_Best_ScrTxt.text = "Best Score: " + Scr_Value;
				pause_Cur_ScrTxt.text = "Current Score: " + ScoreNum;
			} else {
				retryPanel.SetActive (true);
                UI_Script.retry_govertxt.text = "Busted!!!";
			}

            UI_Script.MainCam.SendMessage("TurnBlurOn");
		}
	}
	public void crashLifeOverFun() {
        // The final game-over page appears only once the video continue has been used and no fuel
        // cans are left; otherwise the retry panel offers fuel or video.
        if (videoplayed && player_fuelCount <= 0) {
            Gover_text.text = "GameOver!!!";
            UI_Script.goverPage.SetActive(true);
            gover_Best_ScrTxt.text = "Best Score: " + Scr_Value;
            pause_Cur_ScrTxt.text = "Current Score: " + ScoreNum;
        } else {
            retryPanel.SetActive(true);
            UI_Script.retry_govertxt.text = "Crashed!!!";
        }

        UI_Script.pauseBut.SetActive(false);
        UI_Script.MainCam.SendMessage("TurnBlurOn");

		Game_Start = false;
		print("crash" + videoplayed);
	}

	/// <summary>
	/// Continues the current run: score, distance and the power-up cycle stay as they are, while
	/// both lanes, signals, animators and boosts are reset and new signal colours are drawn.
	/// </summary>
	public void restart_Fun() {
		AudioSource click_sounds = UI_Script.click_Sound.GetComponent<AudioSource>();
		click_sounds.Play();

        UI_Script.MainCam.SendMessage("TurnBlurOn");
		leftHold = false;
		rightHold = false;
		// GameOver is cleared before the signal draws below, because those draw methods skip their
		// work while GameOver is set.
		leftGameOver = true;
		rightGameOver = true;
		GameOver = false;
		nextLeftRound = false;
		nextSecondLeftround = false;
		leftredhitted = false;
		leftDelayCount = 0;
		leftCrash.SetInteger ("leftInt", 0);
		leftPolice.SetInteger ("policeInt", 0);
		leftPolice.gameObject.SetActive (false);
		firstleft_random_numbers ();
		secondleft_random_numbers ();
		leftTraffic.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);

        UI_Script.pauseBut.SetActive(false);

		rightHold = false;
		rightGameOver = false;
		nextRightround = false;
		nextSecondrightround = false;
		rightredhitted = false;
		rightCrash.SetInteger ("rightInt", 0);
		rightPolice.SetInteger ("policeInt", 0);
		rightDelayCount = 0;
		rightPolice.gameObject.SetActive (false);
		firstright_random_numbers ();
		secondright_random_numbers ();
		rightTraffic.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);

		for (int i = 0; i < 3; i++) {
			powerUps [i].SetActive (false);
		}

		allgreen_hitted = false;
		Nos_hitted = false;
		Fuel_hitted = false;

		leftTap.SetActive (false);
		rightTap.SetActive (false);

		Game_Start = false;
	}
	/// <summary>
	/// Continues the run for life_double fuel cans; the next continue costs twice as many.
	/// </summary>
	public void useFuel_Fun() {
		// Example: 5 cans at a cost of 1 leaves 4 and a cost of 2; the next continue leaves 2 and
		// a cost of 4, after which the fuel button is disabled.
		player_fuelCount -= life_double;
		PlayerPrefs.SetInt ("player_fuelCount", player_fuelCount);
		fuel_text.text = player_fuelCount.ToString ();
		life_double *= 2;
		PlayerPrefs.SetInt ("life_double", life_double);
		retryPanel.SetActive (false);
		restart_Fun ();
	}
	/// <summary>
	/// Continues the run once for a rewarded video, when the ad service reports it finished.
	/// </summary>
	public void video_Fun() {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = videoResult_Fun;
		// Shows the "rewardedVideo" placement through Unity Ads; the result arrives in
		// videoResult_Fun.
		Advertisement.Show ("rewardedVideo", options);
	}
	void videoResult_Fun(ShowResult result) {
		// Only a finished video continues the run; a skipped or failed one leaves the retry panel
		// open.
		if (result == ShowResult.Finished) {
			// videoplayed marks the one free continue as used and lets the next crash with no fuel
			// reach the final game-over page.
			videoplayed = true;
			UI_Script.videoBtn.interactable = false;
			retryPanel.SetActive (false);
			restart_Fun ();
		}
	}
	/// <summary>
	/// Starts a new run: score, distance and double_Num go back to zero, the video continue becomes
	/// available again, and the loader and power-up spin are stopped and reset.
	/// </summary>
	public void retryFun() {
		AudioSource click_sounds = UI_Script.click_Sound.GetComponent<AudioSource>();
		click_sounds.Play();

        UI_Script.pauseBut.SetActive(false);

		ScoreNum = 0;
		DistNum = 0;
		double_Num = 0;
        UI_Script.pauseBut.SetActive(false);

		Scr_Text.text = "Score      : " + ScoreNum;
		dist_text.text = "Distance : " + Mathf.Round (DistNum) +"m";

		leftHold = false;
		rightHold = false;
		leftGameOver = true;
		rightGameOver = false;
		// GameOver must be cleared before the signal draws below or they would keep the previous
		// colours.
		GameOver = false;
		nextLeftRound = false;
		nextSecondLeftround = false;
		leftredhitted = false;
		leftCrash.SetInteger ("leftInt", 0);
		leftPolice.SetInteger ("policeInt", 0);
		ranFirstleftCount = 0;
		leftFirstSignalCount = 0;
		leftSecondSignalcount = 0;
		ranSecondleftCount = 0;
		leftDelayCount = 0;
		leftPolice.gameObject.SetActive (false);
		firstleft_random_numbers ();
		secondleft_random_numbers ();
		leftTraffic.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);

		rightHold = false;
		rightGameOver = true;
		nextRightround = false;
		nextSecondrightround = false;
		rightredhitted = false;
		rightCrash.SetInteger ("rightInt", 0);
		rightPolice.SetInteger ("policeInt", 0);
		ranFirstrightCount = 0;
		rightFirstSignalCount = 0;
		rightSecondSignalcount = 0;
		ranSecondrightCount = 0;
		rightDelayCount = 0;
		rightPolice.gameObject.SetActive (false);
		firstright_random_numbers ();
		secondright_random_numbers ();
		rightTraffic.transform.rotation = new Quaternion (0,0,0,0);

        UI_Script.pauseBut.SetActive(true);
		// Restores each power-up's renderer and collider as well as hiding it, so all three can be
		// shown and picked up again in the new run.
		for (int i = 0; i < 3; i++) {
			powerUps [i].SetActive (false);
			powerUps [i].GetComponent<MeshRenderer>().enabled = true;
			powerUps [i].GetComponent<BoxCollider>().enabled = true;
		}

		allgreen_hitted = false;
		Nos_hitted = false;
		Fuel_hitted = false;

		videoplayed = false;
        UI_Script.videoBtn.interactable = true;

		leftTap.SetActive (false);
		rightTap.SetActive (false);

		Game_Start = false;

		speed = 0;
		currentVal = 0;
		Loading = false;
		LoadingBar.GetComponent<Image> ().fillAmount = 1;
		Loader.SetActive (false);
		powerUpsRot.transform.rotation = new Quaternion(0,0,0,0);
		powerRotStart = false;
	}
}
