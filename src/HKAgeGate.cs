/*
 * Runs an age gate popup. On Awake it reads stored PlayerPrefs to decide whether to open the gate,
 * skip it, or only set the shared under-thirteen flag on the HKMonoDevelopSingleton. The player
 * opens a year list or a month list built from prefab rows, and only one list is open at a time:
 * opening one closes the other and destroys its rows. DiffenceinYear and MonthAssign store the
 * picked values as offsets from the current date. OnClickAccept then turns those offsets into an
 * age, saves it, sets the layout of the more-apps and privacy buttons, and may replay a deferred
 * action recorded on the singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class HKAgeGate : MonoBehaviour {
    /// <summary>
    /// dwnArw means the year list is closed with its arrow at 0 degrees; upArw means it is open
    /// with the arrow rotated 180.
    /// </summary>
    public enum ArwType{
        dwnArw,
        upArw,
    }

    public enum ArwTypeMonth{
        dwnArwMnth,
        upArwMnth,
    }

    /// <summary>
    /// Used for OnCallGoogle on the title screen, both on a first accept and when Awake skips the
    /// gate.
    /// </summary>
    public TitleScreenCHash clickGoogle;

    public ArwType curType;
    public ArwTypeMonth curTypeMonth;
    public GameObject year;
    public GameObject month;
    public GameObject ageGatePopUp;
    public Transform contentPanel;
    public Transform contentPanelMonth;
    string curTime;
    /// <summary>
    /// Parsed with int.Parse, so a non-numeric value throws before differenceYear is set.
    /// </summary>
    public string selectAge;
    public string selectMonth;

    public GameObject spaceYear;
    public GameObject spaceMonth;
    public GameObject rotateObject;
    public GameObject rotateObjectMonth;
    public tk2dUIScrollableArea horizontalScroll;
    public tk2dUIScrollableArea horizontalScrollMonth;

    public EasyFontTextMesh showYear;
    public EasyFontTextMesh showMonth;

    /// <summary>
    /// Rows created by InstantiateControll, kept so closing the year list can destroy them all and
    /// start empty next time.
    /// </summary>
    List<GameObject> storeGameObj = new List<GameObject>();
    List<GameObject> storeGameObjMonth = new List<GameObject>();
    public GameObject ScrollArea;
    public GameObject ScrollAreaMonth;
    public TitleScreenCHash titleScreen;
    public HKMapScreenUI screenUi;
    public GameObject acceptButton;
    public GameObject moreApps;
    public GameObject privacyPolicy;
    public GameObject termsCondition;
    /// <summary>
    /// Current year. It is the top row of the year list, the base for differenceYear, and the text
    /// the year label returns to.
    /// </summary>
    private int dateTime;
    private int currentMonth;
    public GameObject semitransform;
    /// <summary>
    /// Copy of the AgeGate pref. It stays 0 when the key is absent.
    /// </summary>
    private int isAgePopUpOccur;
    /// <summary>
    /// Local y of the next row to place. Each list build resets it to -325.
    /// </summary>
    private float yPos = -325f;
    /// <summary>
    /// Decides whether OnClickAccept calls OnCallGoogle. Awake clears it once a previous accept has
    /// been stored.
    /// </summary>
    private bool firsttime = true;
    private Vector3 temp;
    /// <summary>
    /// Whole years between the current year and the picked year. OnClickAccept lowers it by one for
    /// a birthday not yet reached.
    /// </summary>
    private int differenceYear;
    private int differenceMonth;

	void Awake() {
		// In the DeviceChek scene nothing is set up, and the gate never opens from here.
		if (Application.loadedLevelName != "DeviceChek"){
            curType = ArwType.dwnArw;
            curTime = System.DateTime.Now.ToString();
	        currentMonth = System.DateTime.Now.Month;
			dateTime = System.DateTime.Now.Year;
            // Month 3 is shown as "03" and month 11 as "11".
            if (currentMonth > 9){
               showMonth.Text = currentMonth.ToString();
            } else {
               showMonth.Text = "0"+currentMonth.ToString();
            }     			
			showYear.Text = dateTime.ToString ();

            // Clears any pending deferred action, so OnClickAccept cannot replay one left over
            // from an earlier scene.
            Singleton<HKMonoDevelopSingleton>.Instance.ageGateObject = null;
            Singleton<HKMonoDevelopSingleton>.Instance.ageGateMethod = null;            			
            if(PlayerPrefs.HasKey ("AgeGate")) {
                isAgePopUpOccur = PlayerPrefs.GetInt ("AgeGate");
            }
            
			// Three stored states. With neither key, this is a first launch and the gate opens on
			// the title screen. With "Never" but AgeGate 0, the stored Age decides. With both set,
			// which is what OnClickAccept writes, the gate is skipped and login starts once the stored
			// Age has set the under-thirteen flag. A missing AgeGate key leaves isAgePopUpOccur at 0.
			if (!PlayerPrefs.HasKey ("Never") && isAgePopUpOccur == 0) {
				firsttime = true;
				if (Application.loadedLevelName == "titleScreen") {
					CallAgeGate();
				}
			} else if(PlayerPrefs.HasKey ("Never") && isAgePopUpOccur == 0) {
				int year = PlayerPrefs.GetInt ("Age");
				// Above 12 means thirteen or older. Any stored Age of 12 or less keeps the
				// under-thirteen flag set.
				if(year > 12) {
					Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = false;
					if(GameObject.Find ("TitleScreenCHash") != null) {
						GameObject.Find ("TitleScreenCHash").GetComponent<TitleScreenCHash>().CheckAgeBelow();
					}
				} else {
					if (Application.loadedLevelName == "titleScreen") {
                        Debug.LogError("in call age gate 1.....");
						CallAgeGate();
					}
					Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = true;
				}
			} else if (PlayerPrefs.HasKey("Never")) {
                Debug.LogError("In never......");
				firsttime = false;
				int year = PlayerPrefs.GetInt ("Age");
                Debug.LogError("In Age......"+year);
				if (year > 12){
					Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = false;
					if(GameObject.Find ("TitleScreenCHash") != null) {
						GameObject.Find ("TitleScreenCHash").GetComponent<TitleScreenCHash>().CheckAgeBelow();
					}
				} else {
					Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = true;
					if(GameObject.Find ("TitleScreenCHash") != null) {
						GameObject.Find ("TitleScreenCHash").GetComponent<TitleScreenCHash>().CheckAgeBelow();
					}
					// Under-thirteen layout: more-apps is hidden and the privacy button moves to x
					// 1.6.
					if(moreApps) {
                        moreApps.SetActive(false);
                        Vector3 pos = privacyPolicy.transform.position;
                        pos.x=1.6f;
                        privacyPolicy.transform.position = pos;
					}
				}
				if (Application.loadedLevelName == "titleScreen"){
					clickGoogle.OnCallGoogle ();
					// GameCenterLogin does nothing here when the under-thirteen flag was just set
					// to true.
					GameCenterLogin("0");
				}
			}
		}
	}

    public void LoadProductItem(){
        StartCoroutine(CallCheckInternetConnection());
    }

    /// <summary>
    /// Yielding the WWW waits until the request ends; error is null when it succeeded.
    /// </summary>
    IEnumerator CallCheckInternetConnection() {
        WWW googleCheck = new WWW ("http://www.google.com");
        yield return googleCheck;
        if(googleCheck.error == null) { 
        }
    }

    public void OnMoreApps() {
    }

    public void OpenUrlInWebView(string url) {
        StartCoroutine(CallCheckInternetConnectionView(url));
    }
    
    IEnumerator CallCheckInternetConnectionView(string url) {
        WWW googleCheck = new WWW ("http://www.google.com");
        yield return googleCheck;
        if(googleCheck.error == null) { 
        }
    }

	void Update() {	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// On the title screen the popup ignores Escape, so the gate can only close through
			// accept there.
			if (ageGatePopUp.activeInHierarchy && Application.loadedLevelName != "titleScreen") {
				StartCoroutine (ScreenScaleTransform (ageGatePopUp.transform, 0.4f, ageGatePopUp.transform.localScale, Vector3.zero));
				// Hides the object at 0.41 seconds, just after the 0.4-second shrink has ended.
				StartCoroutine (HideAgeGate (0.41f));
                semitransform.SetActive (false);
			}
		}
	}
   
    /// <summary>
    /// Builds 101 year rows, counting down from dateTime. Row i is named and labelled dateTime
    /// minus i, so the oldest is a hundred years back. Rows sit at y -325, -380 and so on, down to
    /// -325 - 55*100 = -5825.
    /// </summary>
    void InstantiateControll() {
        yPos = -325f;
		spaceYear.SetActive (false);
		contentPanel.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
		for(int i = 0; i < 101;i++) {
			GameObject myGameObject = Instantiate (year) as GameObject;
			myGameObject.transform.SetParent (contentPanel);
			// OnChangeScale runs only in these garden, store and result scenes. The local scale is
			// then reset to 1 after reparenting.
			if(Application.loadedLevelName == "Garden800x480" || Application.loadedLevelName == "GardenIpad" || Application.loadedLevelName == "GardenIphone" || Application.loadedLevelName == "GardenIphone5" || Application.loadedLevelName == "CurrencyStore800x480" || Application.loadedLevelName == "CurrencyStoreIpad" || Application.loadedLevelName == "CurrencyStoreIphone" || Application.loadedLevelName == "CurrencyStoreIphone5" || Application.loadedLevelName == "ScoreResult") {
				myGameObject.GetComponent<HKAge>().OnChangeScale();
			}
			myGameObject.transform.localScale = new Vector3(1,1,1);
            myGameObject.transform.localPosition = new Vector3(342.7864f,yPos,0);
			myGameObject.gameObject.name = (dateTime - i).ToString();	
			myGameObject.GetComponent<HKAge>().AssignYear (myGameObject.gameObject.name);
			yPos -= 55;
			storeGameObj.Add(myGameObject);
		}
    }

	/// <summary>
	/// Builds 12 month rows named "1" to "12", at y -325 down to -930. Opening the month list also
	/// shows the year placeholder again.
	/// </summary>
	void InstantiateControllMonth() {
        yPos = -325f;
		spaceYear.SetActive (true);
		spaceMonth.SetActive (false);
		contentPanel.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
		for(int i = 0; i < 12;i++) {
			GameObject myGameObject = Instantiate (month) as GameObject;
			myGameObject.transform.SetParent (contentPanelMonth);
			myGameObject.transform.localScale = new Vector3(1,1,1);
			myGameObject.transform.localPosition = new Vector3(342.7864f,yPos,0);
			myGameObject.gameObject.name = (i+1).ToString();	
			myGameObject.GetComponent<HKAge>().AssignMonth (myGameObject.gameObject.name);
			yPos -= 55;
			storeGameObjMonth.Add(myGameObject);
		}
	}

    /// <summary>
    /// Relies on differenceYear from DiffenceinYear and differenceMonth from MonthAssign. If the
    /// player accepts without picking either, both are 0, the age is 0, and the player is treated
    /// as under thirteen.
    /// </summary>
    void OnClickAccept() {
        if (firsttime && Application.loadedLevelName == "titleScreen") {
            clickGoogle.OnCallGoogle();
        }
        // A birthday not yet reached this year lowers the age by one: with the current month 3, a
        // birth month of 7 and years 13 apart, differenceMonth is -4 and the age becomes 12,
        // for the layout below as for what is stored.
        if (differenceMonth < 0){
            differenceYear = differenceYear-1;
        }
        // Resets the more-apps and privacy layout before the age branch below moves the privacy
        // button.
        if (moreApps) {
            Debug.LogError("on 2.....");
            moreApps.SetActive(true);
            privacyPolicy.SetActive (true);
            Vector3 pos = privacyPolicy.transform.position;
            pos.z=300;
            privacyPolicy.transform.position = pos;
            termsCondition.SetActive (false);
        }

        if (differenceYear < 13) {
            if (privacyPolicy) {
                moreApps.SetActive (false);
                Vector3 pos = privacyPolicy.transform.position;
                pos.x = 1.6f;
                privacyPolicy.transform.position = pos;
            }
        } else {
            if (privacyPolicy) {
                Debug.LogError("on 1.....");
                moreApps.SetActive (true);
                Vector3 pos = privacyPolicy.transform.position;
                pos.x = -285.91f;
                pos.z=300;
                privacyPolicy.transform.position = pos;
            }
        }

        // Writing both keys makes every later Awake take the branch that skips the gate.
        PlayerPrefs.SetInt ("AgeGate", 1);
        PlayerPrefs.SetInt ("Never", 1);
        if (Application.loadedLevelName == "titleScreen"){
            // Age and the under-thirteen flag are saved only when accepting on the title screen.
            // Elsewhere the existing flag stands.
            PlayerPrefs.SetInt("Age", differenceYear);
            if (differenceYear > 12){
                Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = false;
            } else {
                Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = true;
            }
            GameCenterLogin("0");
            
        }
        ScrollArea.SetActive(false);
        if (titleScreen != null){
            titleScreen.CheckAgeBelow();
        }
        // Thirteen or older replays the deferred action: the recorded method name is sent by
        // SendMessage to the recorded object. For frameBuyButtonPressed the flag is set to true
        // first, even for an adult. differenceYear is reset to 0 here only.
        if (differenceYear > 12){
            differenceYear = 0;
            Debug.LogError("In age below......."+Singleton<HKMonoDevelopSingleton>.Instance.ageGateMethod+"......."+Singleton<HKMonoDevelopSingleton>.Instance.ageGateObject);
                if (screenUi){
                    screenUi.CheckAgeGate();
                }
                    if (Singleton<HKMonoDevelopSingleton>.Instance.ageGateObject != null){
                        Debug.LogError("Inside1........."+Singleton<HKMonoDevelopSingleton>.Instance.ageGateMethod);
                        if(Singleton<HKMonoDevelopSingleton>.Instance.ageGateMethod == "frameBuyButtonPressed") {
                            Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow = true;
                        }
                        Debug.LogError("Inside1........."+Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow);
                        Singleton<HKMonoDevelopSingleton>.Instance.ageGateObject.SendMessage(Singleton<HKMonoDevelopSingleton>.Instance.ageGateMethod);
                    }
            
            
        } else {
            // Under thirteen, a pending contact-us action is not replayed. Instead the
            // semi-transparent screen is shrunk to zero and moved to z 210.
            if (Singleton<HKMonoDevelopSingleton>.Instance.ageGateMethod == "OnClickContactUsButtonPressed") {
                if(GameObject.FindGameObjectWithTag ("SemiTransparentScreen")) {
                    GameObject semi = GameObject.FindGameObjectWithTag ("SemiTransparentScreen");
                    semi.transform.localScale = new Vector3(0,0,0);
                    semi.transform.position = new Vector3(0,0,210);
                }
            }
        }
        // Scrolls the year list back to the top and puts the current year back in the label for
        // the next opening.
        contentPanel.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
		showYear.Text = dateTime.ToString ();
		// Shrinks from full size to zero, then deactivates the popup after the animation.
		StartCoroutine (ScreenScaleTransform (ageGatePopUp.transform, 0.4f, Vector3.one, Vector3.zero));
		StartCoroutine (HideAgeGate (0.41f));
		semitransform.SetActive (false);
    }

    /// <summary>
    /// Toggles the year list. Opening it hides accept, builds the rows and closes an open month
    /// list. Closing it shows accept, destroys the rows and scrolls back to the top. Accept is
    /// hidden whenever a list is open.
    /// </summary>
    void OnClickDownArrow() {
		if (curType == ArwType.dwnArw) {
			if (acceptButton) {
				acceptButton.SetActive(false);
			}
			ScrollArea.SetActive(true);
			curType = ArwType.upArw;
			spaceYear.SetActive(false);
			rotateObject.transform.localEulerAngles = new Vector3(0,0,180);
			InstantiateControll ();
			if(curTypeMonth == ArwTypeMonth.upArwMnth) {
				ScrollAreaMonth.SetActive(false);
				curTypeMonth = ArwTypeMonth.dwnArwMnth;
				spaceMonth.SetActive (true);
				rotateObjectMonth.transform.localEulerAngles = new Vector3(0,0,0);
				foreach(GameObject g in storeGameObjMonth) {
					Destroy(g);
				}
				storeGameObjMonth.Clear();
				contentPanelMonth.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
			}
		} else if (curType == ArwType.upArw) {
			if (acceptButton) {
				acceptButton.SetActive(true);
			}
			ScrollArea.SetActive(false);
			curType = ArwType.dwnArw;
			spaceYear.SetActive(true);
			rotateObject.transform.localEulerAngles = new Vector3(0,0,0);
			foreach(GameObject g in storeGameObj) {
				Destroy(g);
			}
			storeGameObj.Clear();
			contentPanel.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
		}
    }

	/// <summary>
	/// Mirror of OnClickDownArrow for the month list. Opening it closes an open year list and
	/// destroys that list's rows.
	/// </summary>
	void OnClickMonthDownArrow() {
		if (curTypeMonth == ArwTypeMonth.dwnArwMnth) {
			if(acceptButton) {
				acceptButton.SetActive(false);
			}
			ScrollAreaMonth.SetActive(true);
			curTypeMonth = ArwTypeMonth.upArwMnth;
			spaceMonth.SetActive (false);
			rotateObjectMonth.transform.localEulerAngles = new Vector3(0,0,180);
			InstantiateControllMonth ();
			if(curType == ArwType.upArw) {
				curType = ArwType.dwnArw;
				ScrollArea.SetActive(false);
				spaceYear.SetActive(true);
				rotateObject.transform.localEulerAngles = new Vector3(0,0,0);
				foreach(GameObject g in storeGameObj) {
					Destroy(g);
				}
				storeGameObj.Clear();
				contentPanel.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
			}
		} else if (curTypeMonth == ArwTypeMonth.upArwMnth) {
			if(acceptButton) {
				acceptButton.SetActive(true);
			}
			ScrollAreaMonth.SetActive(false);
			curTypeMonth = ArwTypeMonth.dwnArwMnth;
			spaceMonth.SetActive (true);
			rotateObjectMonth.transform.localEulerAngles = new Vector3(0,0,0);
			foreach(GameObject g in storeGameObjMonth) {
				Destroy(g);
			}
			storeGameObjMonth.Clear();
			contentPanelMonth.transform.localPosition = new Vector3(contentPanel.transform.localPosition.x, 0 ,contentPanel.transform.localPosition.z);
		}
	}

    /// <summary>
    /// Shows the dimmer and the popup, then grows the popup from its current scale to full size
    /// over 0.4 seconds. The privacy button is centred at x 1.6 and z 55, with more-apps hidden.
    /// </summary>
    public void CallAgeGate() {
        Debug.LogError("In Callage gate.......");
        if (moreApps) {
            moreApps.SetActive (false);
            privacyPolicy.SetActive (true);
            Vector3 pos = privacyPolicy.transform.position;
            pos.x=1.6f;
            pos.z = 55f;
            privacyPolicy.transform.position = pos;
        }
		semitransform.SetActive (true);
        ageGatePopUp.SetActive (true);
        Debug.LogError("call age gate......");
		StartCoroutine (ScreenScaleTransform (ageGatePopUp.transform, 0.4f, ageGatePopUp.transform.localScale, Vector3.one));
    }

    /// <summary>
    /// A pick 20 years before dateTime gives differenceYear 20. The OnClickDownArrow call then
    /// closes the year list, because it is open when a row is picked.
    /// </summary>
    public void DiffenceinYear() {
        showYear.Text = selectAge;
        differenceYear = dateTime - int.Parse(selectAge);
        OnClickDownArrow();
    }

	/// <summary>
	/// The month list is closed before parsing. With the current month 10 and a pick of 4,
	/// differenceMonth is 6; a negative result means the birthday is still ahead this year.
	/// </summary>
	public void MonthAssign() {
		OnClickMonthDownArrow ();
		int month = int.Parse (selectMonth);
		if (month > 9) {
			showMonth.Text = selectMonth;
		} else {
			showMonth.Text = "0"+selectMonth;
		}
		differenceMonth = currentMonth - month;     
    }

    /// <summary>
    /// Only starts the connection check when the player is not flagged as under thirteen.
    /// </summary>
    public void GameCenterLogin(string number) {
        Debug.LogError("In Game center login"+Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow);
        if (!Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow) {
                StartCoroutine(CallCheckInternetConnectionGameCenter());
        
        }
    }

    IEnumerator CallCheckInternetConnectionGameCenter() {
        WWW googleCheck = new WWW ("http://www.google.com");
        yield return googleCheck;
        if(googleCheck.error == null) { 
            
        }
    }

	/// <summary>
	/// Ease-out sine scaling. Halfway through, t/time is 0.5 and sin(pi/4) is about 0.71, so the
	/// scale has covered 71 percent of the way. The transform parameter hides the component's own
	/// transform.
	/// </summary>
	IEnumerator ScreenScaleTransform(Transform transform, float time, Vector3 fromPos, Vector3 toPos) {
		float t = 0f;
		while( t < time )
		{
			float nt = Mathf.Clamp01( t / time );
			
			nt = Mathf.Sin( nt * Mathf.PI * 0.5f );
			
			transform.localScale = Vector3.Lerp( fromPos , toPos , nt);
			
			yield return null;
			// Advances by tk2dUITime.deltaTime, so the animation time comes from that source and
			// not from Time.deltaTime.
			t += tk2dUITime.deltaTime;
		}
		// Sets the exact end scale, since the loop exits before nt reaches 1.
		transform.localScale = toPos;
	}

	IEnumerator HideAgeGate(float time) {
		// WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds (time);
		ageGatePopUp.SetActive (false);
	}
}
