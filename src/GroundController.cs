/*
 * Runs one train level on a scene indexed by MainMenu.levelNum, with levels 1–15 grouped by the
 * same pattern every five (1/6/11, 2/7/12 and so on). Trigger colliders tagged "StopAlert", "here"
 * and "stop" show prompts, count stations and time the stay at each stop. Leaving a required stop
 * after three seconds or less schedules GameOver. While stopped, DoorClosebtn alternates between
 * opening (adding passengers and animating their counters) and closing. Update checks each group's
 * win condition, unlocks the next level in PlayerPrefs and schedules the win panel and ad. Static
 * flags are reset in Start, and pause, win and game over all freeze time through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundController : MonoBehaviour {

	GameObject room;

	float i;

	int j;

	float screenWidthInPoints;

	bool dtime;
	public GameObject stnname;
	public Text text;
	public GameObject Warning;
	public GameObject stophere;
	public GameObject stopalert;
	public GameObject stopmissisng;
	public GameObject dorclose;
	public GameObject doropn;
	bool trainstop;
	bool clsedoor;

	[SerializeField]Text Stationtex;
	/// <summary>
	/// Indexed by Stationcount when leaving a stop, so it needs one more entry than the number of
	/// stops passed.
	/// </summary>
	[SerializeField]string[] Stationname;
	[SerializeField]string[] PreStationname;
	[SerializeField]int Stationcount;
	[SerializeField]int PickupPessanger;
	[SerializeField]int DropPessanger;
	
	[SerializeField]Text PickupPessangerText;
	
	[SerializeField]Text DropPessangerText;
	[SerializeField]Text OpenDoorText;
	/// <summary>
	/// Seconds accumulated inside a "stop" trigger; cleared only when leaving a "here" trigger.
	/// </summary>
	[SerializeField]float totalwait;
	
	[SerializeField]GameObject prepanel;
	[SerializeField]Sprite[] prepanelsprite;
	[SerializeField]GameObject[] obj;
	[SerializeField]Text[] PreLevelInfotext;

	public GameObject GameoverPanel;
	public GameObject PausePanel;
	public GameObject WinPanel;
	
	/// <summary>
	/// Added on each door opening on top of a fixed 100.
	/// </summary>
	[SerializeField]int TotalPickupPessanger=100;
	[SerializeField]int TotalDropPessanger=100;
	
	public static bool isgameover;
	public static bool isgamewin;
	bool collisionstay;
	
	public static bool Nextbtn;
	
	
	[SerializeField]AudioClip opendoorclip;
	[SerializeField]AudioClip closedoorclip;
	
	AudioSource audioSource;
	/// <summary>
	/// True means the next DoorClosebtn press plays the opening step.
	/// </summary>
	public static bool isopendoor=true;
	
	bool secondcountvlaue=true;
	public bool ispaus;
	bool pickpessangers;
	/// <summary>
	/// Hides the level intro panel and enables the obj objects that Start disabled.
	/// </summary>
	public void Preplabtny(){
		prepanel.SetActive (false);
		foreach (GameObject g in obj) {
			g.SetActive(true);		
		}
	}
	// Use this for initialization
	void Start () {
		audioSource=GetComponent<AudioSource>();
		Nextbtn = false;
		isgamewin =false;
		isgameover=false;
		isopendoor=true;

		prepanel.SetActive (true);
		// Levels outside 1–15 match no branch and keep the panel's current sprite.
		if (MainMenu.levelNum == 1 || MainMenu.levelNum == 6 || MainMenu.levelNum == 11) {
			prepanel.GetComponent<Image>().sprite=prepanelsprite[0];
			PreLevelInfotext[0].text=PreStationname[0];
			PreLevelInfotext[1].text=PreStationname[1];
			PreLevelInfotext[2].text=PreStationname[2];
			PreLevelInfotext[3].text=PreStationname[3];
		} 
		else if (MainMenu.levelNum == 2 || MainMenu.levelNum == 7 || MainMenu.levelNum == 12) {
			prepanel.GetComponent<Image>().sprite=prepanelsprite[1];	
		} 
		else if (MainMenu.levelNum == 3 || MainMenu.levelNum == 8 || MainMenu.levelNum == 13) {
			prepanel.GetComponent<Image>().sprite=prepanelsprite[2];
		}
		else if (MainMenu.levelNum == 4 || MainMenu.levelNum == 9 || MainMenu.levelNum == 14) {
			prepanel.GetComponent<Image>().sprite=prepanelsprite[3];
			PreLevelInfotext[0].text=PreStationname[1];
			PreLevelInfotext[1].text=PreStationname[3];
		}
		else if (MainMenu.levelNum == 5 || MainMenu.levelNum == 10 || MainMenu.levelNum == 15) {
			prepanel.GetComponent<Image>().sprite=prepanelsprite[4];
			PreLevelInfotext[0].text=PreStationname[1];
			PreLevelInfotext[1].text=PreStationname[3];
			PreLevelInfotext[2].text=PreStationname[5];
		}
		foreach (GameObject g in obj) {
			g.SetActive(false);		
		}


		stopmissisng.SetActive (false);
		stopalert.SetActive (false);
		Stationtex.text = Stationname [0];
		Time.timeScale = 1f; 
		AudioListener.pause = false;

		Warning.SetActive (false);
		WinPanel.SetActive (false);

		doropn.SetActive (false);
		stophere.SetActive (false);
		dorclose.SetActive (false);

		
		float pointsPerUnit = 150;
		float orthoSize = Camera.main.orthographicSize;
		// With orthoSize 5 and aspect 16/9: 150 × 5 × 1.778 ≈ 1333 points.
		screenWidthInPoints = pointsPerUnit * orthoSize * Camera.main.aspect;
	}
	void WinAddShow(){
		// Shows an ad, then freezes time.
		AdsManager.Instance.ShowUnityAddAndAdmob();			
		isgamewin=true;
		Time.timeScale = 0f; 
	}		
	void Wingame(){
		
		WinPanel.SetActive (true);
	}	
	
	
	// Update is called once per frame
	void Update () {
		if (isgameover) {
			// GameOver clears isgameover itself one second later.
			Invoke ("GameOver", 1);		
		}
		
		if (MainMenu.levelNum == 1 || MainMenu.levelNum == 6 || MainMenu.levelNum == 11) {
			if (Stationcount >= 4 && !isgamewin) {
				if(MainMenu.levelNum==1){
					PlayerPrefs.SetInt ("Level2", 2);		
				}else if(MainMenu.levelNum==6){
					PlayerPrefs.SetInt ("Level7", 7);		
				}else if(MainMenu.levelNum==11){
					PlayerPrefs.SetInt ("Level12", 12);		
				}
				// isgamewin is set only when WinAddShow runs, 0.25 s after Wingame shows the
				// panel; it also freezes time.
				Invoke ("WinAddShow",2.25f);
				Invoke ("Wingame",2);
				
			}		
		} 
		else if (MainMenu.levelNum == 2 || MainMenu.levelNum == 7 || MainMenu.levelNum == 12) {
			// Each door opening adds 100 + TotalPickupPessanger, which is 200 with the defaults,
			// so five openings reach 1000 pickups; drops grow the same way, so four openings reach
			// 800.
			if (Stationcount >= 5 && PickupPessanger>=1000 && DropPessanger>=800 && !isgamewin) {
				if(MainMenu.levelNum==2){
					PlayerPrefs.SetInt ("Level3", 3);		
				}else if(MainMenu.levelNum==7){
					PlayerPrefs.SetInt ("Level8", 8);		
				}else if(MainMenu.levelNum==12){
					PlayerPrefs.SetInt ("Level13", 13);		
				}
				Invoke ("WinAddShow",2.25f);
				Invoke ("Wingame",2);
				
			}		
		}
		else if (MainMenu.levelNum == 3 || MainMenu.levelNum == 8 || MainMenu.levelNum == 13) {
			if (Stationcount >= 5 && PickupPessanger>=1000 && DropPessanger>=800 && !isgamewin) {
				if(MainMenu.levelNum==3){
					PlayerPrefs.SetInt ("Level4", 4);		
				}else if(MainMenu.levelNum==8){
					PlayerPrefs.SetInt ("Level9", 9);		
				}else if(MainMenu.levelNum==13){
					PlayerPrefs.SetInt ("Level14", 14);		
				}
				Invoke ("WinAddShow",2.25f);
				Invoke ("Wingame",2);
			}		
		}
		else if (MainMenu.levelNum == 4 || MainMenu.levelNum == 9 || MainMenu.levelNum == 14) {
			if (Stationcount >= 3 && !isgamewin) {
				if(MainMenu.levelNum==4){
					PlayerPrefs.SetInt ("Level5", 5);		
				}else if(MainMenu.levelNum==9){
					PlayerPrefs.SetInt ("Level10", 10);		
				}else if(MainMenu.levelNum==14){
					PlayerPrefs.SetInt ("Level15", 15);		
				}
				Invoke ("WinAddShow",2.25f);
				Invoke ("Wingame",2);
				
			}		
		}
		else if (MainMenu.levelNum == 5 || MainMenu.levelNum == 10 || MainMenu.levelNum == 15) {
			if (Stationcount >= 5 && !isgamewin) {
				if(MainMenu.levelNum==5){
					PlayerPrefs.SetInt ("Level6", 6);		
				}else if(MainMenu.levelNum==10){
					PlayerPrefs.SetInt ("Level11", 11);		
				}else if(MainMenu.levelNum==15){
					PlayerPrefs.SetInt ("Level16", 16);		
				}
				
				Invoke ("WinAddShow",2.25f);
				Invoke ("Wingame",2);
			}		
		}
		// Escape toggles pause, and is ignored once the level is won or lost.
		if (Input.GetKeyDown(KeyCode.Escape) && !ispaus && !isgamewin && !isgameover) {
			PausButton();
		} else if (Input.GetKeyDown(KeyCode.Escape) && ispaus && !isgamewin && !isgameover) {	
			ReumeButton();
		}
	}
	public void PausButton(){
		if (isgamewin || isgameover) {
			return;		
		}
		AdsManager.Instance.ShowUnityAddAndHeyzapp();
		PausePanel.SetActive(true);
		ispaus = true;
		Time.timeScale = 0f; 
		AudioListener.pause = true;
	}
	public void ReumeButton(){
		PausePanel.SetActive(false);
		AudioListener.pause = false;
		ispaus = false;
		Time.timeScale = 1f;
	}
	void OnTriggerEnter(Collider col)
	{
		// Trigger handling runs only when levelNum is at least 1.
		if(MainMenu.levelNum>=1){
			if (col.gameObject.tag == "here"){
				
				
				stophere.SetActive(true);
				
				
			}
			
			if (col.gameObject.tag == "StopAlert"){
				stopalert.SetActive(true);
				
			}
			
			if (col.gameObject.tag == "stop"){
				
				
				// Counted on entry, so while inside the first stop Stationcount is already 1, and
				// the exit checks use this value.
				Stationcount++;
				
			}
		}
	}
	void GameOver(){
		GameoverPanel.SetActive (true);
		AdsManager.Instance.ShowHeyzappadd ();
		isgameover = false;
		Time.timeScale = 0f; 
	}
	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "stop") {
			// Time.deltaTime is scaled, so this timer halts while paused.
			totalwait+=Time.deltaTime;			
			// Doors become usable only once speed is at or below zero; collisionstay and
			// pickpessangers stop this from firing again during the same stay.
			if(ScrollBarEvent.speed>0){				
			}else if(ScrollBarEvent.speed<=0 && !collisionstay && !pickpessangers){
				
				collisionstay=true;
				Stationtex.text="Open Door";	
				pickpessangers=true;
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "StopAlert"){
			stopalert.SetActive(false);
		}
		if (col.gameObject.tag == "here"){
			// Passing a "here" marker within three seconds of accumulated stop time shows the
			// missed-stop warning.
			if(totalwait<=3){
				stopmissisng.SetActive(true);
			}
			stophere.SetActive(false);
			totalwait=0;
		}
		if (col.gameObject.tag == "stop"){
			collisionstay=false;
			
			if(MainMenu.levelNum ==1 || MainMenu.levelNum == 6 || MainMenu.levelNum == 11){
				// Which stop numbers are mandatory depends on the level group: stops 1–4 for the
				// first group, 2 and 4 for the fourth, and 2, 4 and 6 for the fifth; the second
				// and third groups check none.
				if(Stationcount ==1 || Stationcount ==2 || Stationcount ==3 || Stationcount ==4){
					if(totalwait<=3){
						Invoke ("GameOver",1);
					}
				}
			}
			else if(MainMenu.levelNum == 4 || MainMenu.levelNum == 9 || MainMenu.levelNum == 14){
				if( Stationcount ==2 || Stationcount ==4){
					if(totalwait<=3){
						Invoke ("GameOver",1);
					}
				}
			}
			else if(MainMenu.levelNum == 5 || MainMenu.levelNum == 10 || MainMenu.levelNum == 15){
				if( Stationcount ==2 || Stationcount ==4 || Stationcount ==6){
					if(totalwait<=3){
						Invoke ("GameOver",1);
					}
				}
			}
			OpenDoorText.text = "";
			
			stopmissisng.SetActive(false);
			dorclose.SetActive(false);
			doropn.SetActive(false);
			
			pickpessangers=false;
			Stationtex.gameObject.SetActive(true);
			// Shows the next station's name, so the name at index 1 appears after leaving the
			// first stop.
			Stationtex.text=Stationname[Stationcount];

		}
	}
	void changePessangerText(float newValue) {
		PickupPessangerText.text = "" + Mathf.RoundToInt (newValue);
	}
	void changeDropPessangerText(float newValue) {
		DropPessangerText.text = "" + Mathf.RoundToInt (newValue);
	}
	
	void DoorClose(){

		Stationtex.text="Colse Door";
	}
	public void DoorClosebtn(){
		// Presses count only after OnTriggerStay has marked the train as stopped at a station.
		if (!pickpessangers) {
			return;		
		}
		
		if (isopendoor) {	
			audioSource.PlayOneShot(opendoorclip);
			// Switches the prompt to closing one second after opening.
			Invoke("DoorClose",1);
			PickupPessanger+=100;
			DropPessanger+=100;
			// The from value is read before the += runs, so with 0 pickups it animates from 100 to
			// 200 and leaves the field at 200.
			iTween.ValueTo(gameObject,iTween.Hash("from",PickupPessanger,"to",PickupPessanger+=TotalPickupPessanger,"time",1.5f,"easetype",iTween.EaseType.easeOutExpo,"onupdate","changePessangerText","delay",0.25f,"",""));
			iTween.ValueTo(gameObject,iTween.Hash("from",DropPessanger,"to",DropPessanger+=TotalDropPessanger,"time",1.5f,"easetype",iTween.EaseType.easeOutExpo,"onupdate","changeDropPessangerText","delay",0.25f,"",""));
			isopendoor=false;
			
		} else if (!isopendoor) {
			audioSource.PlayOneShot(closedoorclip);
			Stationtex.text="Go To";
			isopendoor=true;
			// Clearing this blocks further presses until the next stop, because collisionstay
			// keeps OnTriggerStay from setting it again at this stop.
			pickpessangers=false;	
		}
	}
	public void opndor(){
		doropn.SetActive (true);
	}
	public void stphere(){
		stophere.SetActive (false);
	}
	void doorclose(){
		dorclose.SetActive (true);
	}
	
	public void Retry(){
		Application.LoadLevel (Application.loadedLevel);
		// Restores normal time, since pause, win and game over leave timeScale at 0.
		Time.timeScale = 1f; 
	}
	public void menu(){
		Application.LoadLevel (0);
	}
	public void next(){
		// Set before loading scene index 1.
		Nextbtn = true;
		
		Application.LoadLevel (1);
		
	}
}
