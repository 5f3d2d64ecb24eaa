/*
 * Runs the in-level interface of a timed puzzle level: it picks the level index, sets that level's
 * objective text, time limit and prop count, and drives the pause, success and failure dialogs.
 * Play begins when BtnOk hides the objective, enables the level's geometry, places the player and
 * starts the countdown in Time_Counter. Arithmetic problems come in rounds of three: problems
 * picks one from a pool of text objects and computes its answer, and GetInput grades each typed
 * answer and counts wrong ones, which Update turns into a failure. Progress and extra health are
 * kept in PlayerPrefs, and scene changes go through LoadTheLevel with a loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour {
    /// <summary>
    /// When true, Awake takes the level index from levelnumber set in the Inspector instead of the
    /// saved "CurrentLevel" preference.
    /// </summary>
    public bool levelchecker;
    public int levelnumber;
    AudioSource source;
    public int TotalCurrentLevelProps;
    public int RemaingProps;
    public Text TotalProps;
    public Text CollectedProps;
    public GameObject Levels;
    public GameObject PlayerPostion;
    public GameObject[] PlayerProp;
    public Text levelTimeText;
    /// <summary>
    /// Countdown in seconds; Start overwrites this default with the chosen level's limit, and
    /// Time_Counter lowers it by one per tick.
    /// </summary>
    public float levelTime = 100f;
    public GameObject btn_pause;
    public GameObject objective;
    public GameObject dia_pause;
    public GameObject dia_success;
    public GameObject dia_failed;
    public Text objectiveText;
	public GameObject HudSystemeyy;
    private bool startTime;
    AsyncOperation ao;
    public GameObject loadingScreenBG;
    public Image fillImage;
    private bool stop;
    int ca;
    /// <summary>
    /// Level index chosen in Awake; BtnOk uses it as the child index into Levels and PlayerPostion,
    /// and Start uses it to choose the level settings.
    /// </summary>
    int currentlevel;
    public InputField inputf;
    public GameObject ProblemPanel;
    public GameObject ProblemManager;
    private bool timeoutFailed;
    private bool amTrue;
    private bool levelComplete;
	public void hudsystemoff(){
		HudSystemeyy.SetActive (false);
	}
	public void hudsystemon(){
		HudSystemeyy.SetActive (true);
	}
	PlayerWeapons PW;
	GameObject BoyPlayer;
    int wrongAnswers;
    /// <summary>
    /// Position within the current round of three problems: 0, 1 or 2, and the index of the check
    /// mark child shown for each answer.
    /// </summary>
    int proindex;
    public GameObject Problems;
    public GameObject Problemtext;
    public GameObject CheckMarks;
    public GameObject WrongCheckMarks;
    /// <summary>
    /// Result of the most recent problems() call, or 0 if none has run; GetInput compares the typed
    /// text with it.
    /// </summary>
    int answer;
    void Awake()
    {
        if(levelchecker == true)
        {
            currentlevel = levelnumber;
        }
        else
        {
            // PlayerPrefs.GetInt returns 0 when the key has never been saved, so a first run
            // starts at level 0.
            currentlevel = PlayerPrefs.GetInt("CurrentLevel");
        }
        print(currentlevel);
    }
    void Start()
    {
        loadingScreenBG.SetActive(false);

        objective.SetActive(true);
        
        // Levels 0 to 8 each have their own settings, and any other index, 9 and above or
        // negative, falls to the last branch. The prop total is the level index plus 2 up to level
        // 8 (level 4 gives 6 props and 140 seconds), and 11 for the last branch.
        if (currentlevel == 0)
        {
            objectiveText.text = "You are in deadly school. zombies are every where stay away and run when you see them. Find the hidden props in school and solve the problem to escape this deadly school.";
            levelTime = 100;
            TotalCurrentLevelProps = 2;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

            Debug.Log("Level Time " + levelTime);

        }
        else if (currentlevel == 1)
        {
            objectiveText.text = "You are alone in school with monsters and ghost. you have to solve all problems in time to survive.";
            levelTime = 120;
            TotalCurrentLevelProps = 3;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 2)
        {
            objectiveText.text = "Well done now go on and find the other books and solve the problem. When you see the zombie then run.";
            levelTime = 120;
            TotalCurrentLevelProps = 4;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 3)
        {
            objectiveText.text = "Zombies try to kill you when you are solving the problem, solve the problem fast and run.";
            levelTime = 120;
            TotalCurrentLevelProps = 5;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 4)
        {
            objectiveText.text = "Time is limited if you are not solve all the problems you will fail.";
            levelTime = 140;
            TotalCurrentLevelProps = 6;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 5)
        {
            objectiveText.text = "If you do wrong answers then zombies will kill you!";
            levelTime = 150;
            TotalCurrentLevelProps = 7;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 6)
        {
            objectiveText.text = "Find more books to escape this school!.";
            levelTime = 160;
            TotalCurrentLevelProps = 8;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 7)
        {
            objectiveText.text = "Run when you find zombies come near to you!. Find and solve the problems in given time.";
            levelTime = 160;
            TotalCurrentLevelProps = 9;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else if (currentlevel == 8)
        {
            objectiveText.text = "Reach every corner in this school to find the problems in time!. ";
            levelTime = 200;
            TotalCurrentLevelProps = 10;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        else
        {
            objectiveText.text = "Now the way is open you know each class room of this school finally solve all of the problem and escape from there finally.";
            levelTime = 210;
            TotalCurrentLevelProps = 11;
            RemaingProps = 0;
            TotalProps.text = TotalCurrentLevelProps.ToString();
            CollectedProps.text = RemaingProps.ToString();

        }
        // Resets the time scale in case the previous scene was left paused or failed, where it was
        // set to 0.
        Time.timeScale = 1;
        // Ensures an AudioSource exists on this object, adding one when absent, so source is never
        // left null.
        if (this.GetComponent<AudioSource>() != null)
        {
            source = this.GetComponent<AudioSource>();
        }
        else
        { 
            gameObject.AddComponent<AudioSource>();
            source = this.GetComponent<AudioSource>();
        }
    }
	public void HealPlayerheath(){
        // Each pickup adds one to the saved ExtraHealth count, then plays the sound on the object
        // named "PickUPSound" and writes the new count into the Text on the object tagged "NoH".
        PlayerPrefs.SetInt ("ExtraHealth", PlayerPrefs.GetInt ("ExtraHealth") + 1);
        GameObject.Find ("PickUPSound").gameObject.GetComponent<AudioSource> ().Play ();
        GameObject.FindGameObjectWithTag ("NoH").gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("ExtraHealth").ToString ();
    }

     void Update()
    {
        // Escape acts like the OK button only while the objective panel is showing; BtnOk hides
        // that panel, so further presses do nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && objective.activeSelf)
        {
            BtnOk();
        }
        if(wrongAnswers >= 2 )
        {
            // Resetting wrongAnswers after showing the dialog stops Update from calling Dia_Failed
            // again on every later frame.
            Dia_Failed();
            wrongAnswers = 0;
            print("GameOver");
        }
    }
    /// <summary>
    /// Each run shows the time, waits one second and starts a new run of itself. Setting
    /// levelComplete on success ends the chain. levelTime 125 displays "00:02:05".
    /// </summary>
    public IEnumerator Time_Counter()
    {
        // Minutes are the whole part of levelTime / 60 and seconds the remainder; both are padded
        // to two digits.
        string minutes = Mathf.Floor(levelTime / 60).ToString("00");
        string seconds = (levelTime % 60).ToString("00");
        levelTimeText.text = "00:" + minutes + ":" + seconds;
        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 during the pause or
        // failure dialogs the countdown does not advance.
        yield return new WaitForSeconds(1.0f);
        levelTime -= 1;
        if (levelComplete == false)
        {
            if (levelTime > 0)
                StartCoroutine(Time_Counter());
            else
            {
                // timeoutFailed makes the timeout failure fire only once.
                if (timeoutFailed == false)
                {
                    print("tiem is fail");
                    Dia_Failed();
                    timeoutFailed = true;
                }
            }
        }
    }
    public void showlevelretry()
    {
        // Loads the scene named "Level01" directly, without the loading screen used by
        // LoadTheLevel.
        Application.LoadLevel("Level01");
    }
    public void missionCompleteStats()
    {
        hudsystemoff();
    }
    public void Dia_Success()
    {
        GameObject.Find("GamePlaySound").gameObject.GetComponent<AudioSource>().enabled = false;
        // Progress is taken from the saved preference, not from currentlevel, so a level started
        // with levelchecker still advances the saved level.
        currentlevel = PlayerPrefs.GetInt("CurrentLevel");
        // Level 9 is the last; below it the saved level moves up by one, and LockLevels is raised
        // to match when it is lower. For example CurrentLevel 3 and LockLevels 2 become 4 and 4.
        if (PlayerPrefs.GetInt("CurrentLevel") != 9)
        {
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
            print(PlayerPrefs.GetInt("CurrentLevel"));
            if (PlayerPrefs.GetInt("LockLevels") < PlayerPrefs.GetInt("CurrentLevel"))
            {
                PlayerPrefs.SetInt("LockLevels", PlayerPrefs.GetInt("CurrentLevel"));
            }

        }
        btn_pause.SetActive(false);
        
        dia_success.SetActive(true);
        // Stops the Time_Counter chain on its next tick, so a timeout cannot fire after the
        // success dialog.
        levelComplete = true;

        AdsManager.instance.ShowAd();
    }
	public void Dia_Failed(){
        currentlevel =  PlayerPrefs.GetInt("CurrentLevel");
        GameObject.Find("GamePlaySound").gameObject.GetComponent<AudioSource>().enabled = false;
		dia_failed.SetActive (true);
		// Setting the time scale to 0 freezes the countdown and any scaled-time gameplay behind
		// the dialog.
		Time.timeScale = 0;
		hudsystemoff ();
        AdsManager.instance.ShowAd();

    }
    public void Dia_Paused()
    {
        GameObject.Find("GamePlaySound").gameObject.GetComponent<AudioSource>().enabled = false;
        Time.timeScale = 0;
		dia_pause.SetActive (true);
		hudsystemoff ();

    }
    public void Btn_MainMenu()
    {
        Time.timeScale = 1;
        // Integer arguments to LoadTheLevel are scene build indices: 1 here, 2 for restart, next
        // and Btn_Levels_Am, and 3 for BtnLevels.
        LoadTheLevel(1);
    }
    public void Btn_Paused()
    {
        Dia_Paused();
    }
    public void Btn_Restart()
    {
        Time.timeScale = 1;
        LoadTheLevel(2);
    }
    public void Btn_Levels_Am()
    {
        Time.timeScale = 1;
        LoadTheLevel(2);
    }
	public void Btn_Resume(){
        GameObject.Find("GamePlaySound").gameObject.GetComponent<AudioSource>().enabled = true;
        Time.timeScale = 1;
        dia_pause.SetActive(false);
        // Restores the global listener volume to full in addition to re-enabling the gameplay
        // sound.
        AudioListener.volume = 1.0f;
        hudsystemon();
    }
    public void Btn_Next()
    {
        Time.timeScale = 1;
        LoadTheLevel(2);
    }
	public void btnOkControls(){
		Time.timeScale = 1;
		startTime = true;
	}
	public void BtnOk()
	{
        
        objective.SetActive (false);
		Time.timeScale = 1;
        // Starting the countdown here means the timer only runs once the player has dismissed the
        // objective.
        StartCoroutine(Time_Counter());
		// Levels and PlayerPostion must hold one child per level, ordered by level index, because
		// the same currentlevel picks both the geometry to enable and the spawn point.
		Levels.gameObject.transform.GetChild (currentlevel).gameObject.SetActive (true);
		GameObject.Find ("FPS Player").gameObject.transform.position  = PlayerPostion.transform.GetChild (currentlevel).transform.position;
		BoyPlayer = GameObject.Find ("FPS Player").gameObject;
		hudsystemon();
        // Gives the HUD manager the player's transform after the player has been moved to the
        // spawn point.
        HudSystemeyy.gameObject.GetComponent<bl_HudManager>().LocalPlayer = BoyPlayer.transform;
        ProblemManager.SetActive(true);
        GameObject.Find("GamePlaySound").gameObject.GetComponent<AudioSource>().enabled = true;

    }
	public void BtnLevels()
	{
		LoadTheLevel (3);
	}
	public void LoadTheLevel(int a){
		loadingScreenBG.gameObject.SetActive (true);
		fillImage.gameObject.SetActive (true);
		// The loading screen is shown before the coroutine starts so it is visible while the scene
		// loads.
		StartCoroutine (LoadLevelWithRealProgressBar(a));
	
	}	
	IEnumerator LoadLevelWithRealProgressBar(int a)
	{
		ao = SceneManager.LoadSceneAsync (a);
		// With activation allowed, the new scene replaces the current one as soon as loading
		// finishes, which ends this coroutine.
		ao.allowSceneActivation = true;

		// While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
		while (!ao.isDone)
		{
			fillImage.fillAmount = ao.progress;
			// Unity reports at most 0.9 before activation, so the bar is filled completely once
			// progress equals 0.9.
			if(ao.progress == 0.9f)
				fillImage.fillAmount = 1;		
			yield return null;
		}
	}
    /// <summary>
    /// Answers are compared as text with the integer result, so they must match exactly: for "7-9"
    /// the answer is -2 and only "-2" is accepted, while "02" for 2 or added spaces fail. Steps 0
    /// and 1 mark the answer, hide the current problem, move to the next step and pick a new
    /// problem.
    /// </summary>
    public void GetInput(string InputAnswer)
    {
        if(proindex == 0)
        {
            if(InputAnswer == answer.ToString())
            {
                inputf.text = string.Empty;
                CheckMarks.gameObject.transform.GetChild(proindex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                proindex++;

                problems();
            }
            else
            {
                inputf.text = string.Empty;
                WrongCheckMarks.gameObject.transform.GetChild(proindex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                proindex++;

                problems();
                // wrongAnswers is not cleared between rounds; Update shows the failure dialog
                // once it reaches 2, in any rounds.
                wrongAnswers++;
            }

        }
        else if(proindex == 1)
        {
            if (InputAnswer == answer.ToString())
            {
                inputf.text = string.Empty;
                CheckMarks.gameObject.transform.GetChild(proindex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                proindex++;

                problems();
            }
            else
            {
                inputf.text = string.Empty;
                WrongCheckMarks.gameObject.transform.GetChild(proindex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                proindex++;

                problems();
                wrongAnswers++;
            }

        }
        else if(proindex == 2)
        {
            // The third answer ends the round: its mark is shown, then all marks are cleared, the
            // panel is closed and proindex returns to 0 for the next round.
            if (InputAnswer == answer.ToString())
            {
                inputf.text = string.Empty;
                CheckMarks.gameObject.transform.GetChild(proindex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                proindex = 0;

                resetRightCM();
                resetWrongCM();
                ProblemPanel.SetActive(false);
            }
            else
            {
                inputf.text = string.Empty;
                WrongCheckMarks.gameObject.transform.GetChild(proindex).gameObject.SetActive(true);
                Problemtext.SetActive(false); 
                proindex = 0;
                resetRightCM();
                resetWrongCM();
                ProblemPanel.SetActive(false);

                wrongAnswers++;
            }
            
        }
    }

    public void problems()
    {
        // The int overload excludes the upper bound, so this picks a child index from 1 to 31; the
        // Problems object needs at least 32 children.
        int ran = Random.Range(1,32);
        print(ran);
        GameObject pro;
        pro = Problems.gameObject.transform.GetChild(ran).gameObject;
        pro.gameObject.SetActive(true);
        print(pro.transform.name);
        // Problemtext now points at the chosen problem so GetInput can hide it once it is
        // answered.
        Problemtext = pro;
        // The problem text must start with a single digit, an operator and a single digit, as in
        // "6/4"; only those first three characters are read.
        int a = int.Parse(Problemtext.gameObject.GetComponent<Text>().text[0].ToString());
        print(a);
        string opertn = Problemtext.gameObject.GetComponent<Text>().text[1].ToString();
        print(opertn);
        int b = int.Parse(Problemtext.gameObject.GetComponent<Text>().text[2].ToString());
        print(b);
        if (opertn == "+")
        {
            answer = a + b;
        }
        else if (opertn == "-")
        {
            answer = a - b;
        }
        else if (opertn == "/")
        {
            // Integer division drops the remainder, so "6/4" gives 1; a divisor of '0' throws
            // DivideByZeroException.
            answer = a / b;
        }
        else if (opertn == "*")
        {
            // With any other operator character answer keeps its value from the previous problem.
            answer = a * b;
        }
    }

    /// <summary>
    /// Hides every wrong-answer mark so the next round starts with none shown; resetRightCM does
    /// the same for the correct-answer marks.
    /// </summary>
    public void resetWrongCM()
    {
        for(int a = 0; a < WrongCheckMarks.gameObject.transform.childCount; a++)
        {
            WrongCheckMarks.gameObject.transform.GetChild(a).gameObject.SetActive(false);
        }
    }

    public void resetRightCM()
    {
        for (int a = 0; a < CheckMarks.gameObject.transform.childCount; a++)
        {
            CheckMarks.gameObject.transform.GetChild(a).gameObject.SetActive(false);
        }
    }
}
