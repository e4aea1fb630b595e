/*
 * Drives a five-page world map screen and its slide-out side menu. Start decodes two images stored
 * as TextAssets into tk2d sprites under the background objects, applies the age gate layout, then
 * draws the page held in the shared singleton's presentLevel. The next and back handlers step
 * presentLevel and redraw through ChangeMapScreenImage, which hides every stage, progress bar and
 * town state before enabling the ones for the current page. Menu button handlers forward a message
 * to whichever device UI root they find, then slide the menu away and restore camera movement, and
 * OnDisable destroys the map objects recorded in mapAssets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HKMapScreenUI : MonoBehaviour
{
	/// <summary>
	/// Sprite names swapped onto the next and back buttons by ButtonActiveCondition; next is the
	/// usable look and nextLocked the disabled one.
	/// </summary>
	private string next = "btn_next";
	public BoxCollider nextCollider;
	public BoxCollider backCollider;
	public GameObject nextButton;
	public GameObject backButton;
	private string nextLocked = "btn_nextlocked";
	/// <summary>
	/// Indexed 0 to 9 by ChangeMapScreenImage, which shows two stages per page, so this array and
	/// stageProgressBar need at least ten entries.
	/// </summary>
	public GameObject[] stage;
	public GameObject cameraPosition;
	/// <summary>
	/// Slot 0 holds map1 and slot 1 holds map2, while slots 2 to 4 receive copies of map2 in
	/// LoadBytesImage, so at least five entries are needed.
	/// </summary>
	public GameObject[] backGround;
	public GameObject[] stageProgressBar;
	/// <summary>
	/// Objects destroyed in OnDisable: slot 0 is map1's sprite collection, slot 1 is map2's
	/// collection, and slots 2 to 4 are the map2 copies.
	/// </summary>
	private GameObject[] mapAssets;
	/// <summary>
	/// LoadBytesImage compares its path argument against mapPathSecond to decide whether to make
	/// the extra copies.
	/// </summary>
	private string mapPathFirst = "ByteImages/World/Map/map1";
	private string mapPathSecond = "ByteImages/World/Map/map2";
	public GameObject worldBase;
	public GameObject rightSidePosition;
	public GameObject leftSidePosition;
	public GameObject scrollObject;
	public tk2dSprite newItemAvailable;
	/// <summary>
	/// Up to three town markers per page; their sprite and position are rewritten on every page
	/// change.
	/// </summary>
	public GameObject[] mapTown;
	private bool canCheckAgeGate = true;
	/// <summary>
	/// Scratch reference reused by the message-forwarding methods for whichever UI root they find.
	/// </summary>
	private GameObject obj;
	public GameObject gardenButton;
	public GameObject shopButton;
	public GameObject gardenButtonGraphic;
	public GameObject shopButtonGraphic;
	public EasyFontTextMesh numberOfMail;
	public GameObject contentScroll;
	public GameObject multiPlayerButton;
	public GameObject multiPlayerButtonGraphic;
	public GameObject numberOfmailMulti;
	public GameObject numberOfmailMultiGraphic;
	public GameObject numberOfmailMultiGraphicDummy;
	public GameObject mailButton;
	public GameObject contentBg;
	public GameObject achvBtn;
	public GameObject achvBtnGraphics;
	public tk2dUIScrollableArea scrollHorizontal;
	public GameObject scrollBackButton;
	public GameObject scroolBackButtonGraphic;
	private Vector3 contentScrollPosition;
	private Vector3 tempPosition;
	// For the map images
	private List<GameObject> bytesCollectionList = new List<GameObject>();
	
	/// <summary>
	/// Parent object created lazily by LoadByteImageWithNamePosition so that all of its sprites
	/// share one root.
	/// </summary>
	private GameObject bytesCollection;
	
	/// <summary>
	/// Decodes an image stored as a TextAsset into a tk2d sprite under parentObj. The width and
	/// height only size the initial texture, since LoadImage replaces them with the decoded image's
	/// size. It throws if the resource is missing or is not a TextAsset, because bytes is then
	/// null.
	/// </summary>
	void LoadBytesImage (string bgPath,int width,int height,GameObject parentObj)
	{		
		TextAsset bytes = Resources.Load (bgPath) as TextAsset;
		Texture2D tex=new Texture2D(width,height, TextureFormat.RGBA32, false);
		tex.LoadImage (bytes.bytes);
		// Create a sprite definition for it
		tk2dSpriteCollectionSize sc = tk2dSpriteCollectionSize.Explicit (tex.width,tex.height);
		// One pixel per world unit, with the ortho size at half the height; for a 1024x2048 map
		// that gives orthoSize 1024 and a pivot at (512, 1024), the texture centre.
		sc.pixelsPerMeter = 1.0f;
		sc.orthoSize = tex.height/2;
		GameObject newSprite = tk2dSprite.CreateFromTexture (tex, sc, new Rect (0, 0, tex.width, tex.height), new Vector2 (tex.width / 2, tex.height / 2));
		newSprite.transform.parent = parentObj.transform;
		newSprite.layer = LayerMask.NameToLayer ("MapBackGround");
		newSprite.transform.localPosition = new Vector3 (0f, 0f, 0f);
		// Half scale, so a 1024x2048 map covers 512x1024 units in the parent.
		newSprite.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		newSprite.name=bgPath;		

		// The object found here is treated as the collection made for this sprite; renaming it
		// with the path stops a later Find by the same name from returning it again.
		GameObject spriteCollection=GameObject.Find ("SpriteCollection");
		if(spriteCollection!=null){
			spriteCollection.name=bgPath+"/SpriteCollection";
			spriteCollection.transform.parent=parentObj.transform;
		}

		// map2 is also copied into backGround 2 to 4 so those slots carry the same image, and the
		// copies are recorded in mapAssets for OnDisable to destroy.
		if(bgPath == mapPathSecond)
		{
			mapAssets[1]=spriteCollection;
			for(int i = 2; i < 5; i++)
			{
				GameObject clone = (GameObject)Instantiate(newSprite);
				clone.transform.parent = backGround[i].transform;
				clone.layer = LayerMask.NameToLayer ("MapBackGround");
				clone.transform.localPosition = new Vector3 (0f, 0f, 0f);
				clone.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				clone.name=bgPath + (i);
				mapAssets[i] = clone;
			}
		}
		else
		{
			// Any other path is treated as map1 and fills slot 0.
			mapAssets[0]=spriteCollection;
		}
	}
	
	// Use this for initialization
	void Start ()
	{		
		
		// Frees leftover assets before the two large map textures are created.
		Resources.UnloadUnusedAssets ();
		// Must exist before LoadBytesImage runs, since that method writes into slots 0 to 4.
		mapAssets = new GameObject[5];
		LoadBytesImage (mapPathFirst, 1024, 2048, backGround[0]);
		LoadBytesImage (mapPathSecond, 1024, 2048, backGround[1]);
		
		// The layout is set before the first page draw; ChangeMapScreenImage reads presentLevel
		// from the singleton, so the map opens on whatever page is stored there.
		CheckAgeGate ();
		ChangeMapScreenImage ();
		
	}
	
	/// <summary>
	/// Picks one of two layouts from the singleton's isAgeBelow flag. Below age, the achievement,
	/// multiplayer and mail buttons are hidden, garden and shop move to x 593 and 437, the content
	/// background is halved in width, and the scroll length drops to 100. Otherwise mail is shown,
	/// the background widens to 0.68 and the length is 1000; achievement and multiplayer are not
	/// reactivated here and keep their current active state.
	/// </summary>
	public void CheckAgeGate ()
	{
		if (Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow) {
			achvBtn.SetActive (false);
			multiPlayerButton.SetActive (false);
			mailButton.SetActive (false);
			Vector3 tempPos = gardenButton.transform.localPosition;
			tempPos.x = 593f;
			gardenButton.transform.localPosition = tempPos;
			tempPos = shopButton.transform.localPosition;
			tempPos.x = 437f;
			shopButton.transform.localPosition = tempPos;
			contentBg.transform.localScale = new Vector3 (0.5f, 1f, 1f);
			contentBg.transform.localPosition = new Vector3 (525f, 0f, -44f);
			scrollHorizontal.ContentLength = 100f;
		} else if (!Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow) {
			mailButton.SetActive (true);
			contentBg.transform.localScale = new Vector3 (0.68f, 1f, 1f);
			achvBtn.transform.localPosition = new Vector3 (117f, 0f, -85f);
			contentBg.transform.localPosition = new Vector3 (438f, 0f, -44f);
			scrollHorizontal.ContentLength = 1000f;
		}
	}

	public void CheckNumberOfMail()
	{
		// The font size shrinks with the digit count so the number fits its badge: 7 gives 45, 42
		// gives 30 and 150 gives 22; a negative count also falls in the first case.
		if(Singleton<HKMonoDevelopSingleton>.Instance.numberOfMail <= 9)
		{
			numberOfMail.Size = 45f;
		}
		else if(Singleton<HKMonoDevelopSingleton>.Instance.numberOfMail > 9 && Singleton<HKMonoDevelopSingleton>.Instance.numberOfMail <= 99)
		{
			numberOfMail.Size = 30f;
		}
		else if(Singleton<HKMonoDevelopSingleton>.Instance.numberOfMail > 99)
		{
			numberOfMail.Size = 22f;
		}
		else
		{
			numberOfMail.Size = 15f;
		}
		numberOfMail.Text = Singleton<HKMonoDevelopSingleton>.Instance.numberOfMail.ToString();
	}

	/// <summary>
	/// Page 0 is the first page and page 4 the last. Back is hidden with its collider off on page
	/// 0, next is hidden on page 4, and both are restored with the normal sprite on any other page.
	/// </summary>
	void ButtonActiveCondition ()
	{
		if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 0) {
			backButton.SetActive (false);
			backButton.GetComponent<tk2dSprite>().SetSprite(nextLocked);
			backCollider.enabled = false;
		} else if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel != 0) {
			backButton.SetActive (true);
			backButton.GetComponent<tk2dSprite>().SetSprite(next);
			backCollider.enabled = true;
		}
		if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 4) {
			nextButton.SetActive (false);
			nextButton.GetComponent<tk2dSprite>().SetSprite(nextLocked);
			nextCollider.enabled = false;
		} else if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel != 4) {
			nextCollider.enabled = true;
			nextButton.GetComponent<tk2dSprite>().SetSprite(next);
			nextButton.SetActive (true);
		}
	}

	/// <summary>
	/// presentLevel is not clamped here; keeping it within 0 to 4 depends on ButtonActiveCondition
	/// deactivating this button on page 4.
	/// </summary>
	public void OnClickNextButton ()
	{
		Singleton<HKMonoDevelopSingleton>.Instance.presentLevel = Singleton<HKMonoDevelopSingleton>.Instance.presentLevel + 1;
		ChangeMapScreenImage ();
	}

	public void OnClickBackButton ()
	{
		// This likewise relies on the back button being hidden on page 0.
		Singleton<HKMonoDevelopSingleton>.Instance.presentLevel = Singleton<HKMonoDevelopSingleton>.Instance.presentLevel - 1;
		ChangeMapScreenImage ();
	}

	/// <summary>
	/// Loads an image the same way as LoadBytesImage but places it at a given local position on
	/// layer 15 under the shared BytesCollection root. Both the sprite and its found collection go
	/// into bytesCollectionList so that DestroyPreviousBytes can remove them.
	/// </summary>
	void LoadByteImageWithNamePosition(string inImageName,Vector3 inImagePosition,int width,int height)
	{
		if (bytesCollection == null) {
			bytesCollection = new GameObject ("BytesCollection");
		}
		
		TextAsset bytes = Resources.Load (inImageName) as TextAsset;
		Texture2D tex=new Texture2D(width ,height, TextureFormat.RGBA32, false);
		tex.LoadImage (bytes.bytes);
		// Create a sprite definition for it
		tk2dSpriteCollectionSize sc = tk2dSpriteCollectionSize.Explicit (tex.width,tex.height);
		sc.pixelsPerMeter = 1.0f;
		sc.orthoSize = tex.height/2;
		GameObject newSprite = tk2dSprite.CreateFromTexture (tex , sc , new Rect (0, 0, tex.width, tex.height), new Vector2 (tex.width / 2, tex.height / 2));
		newSprite.transform.localPosition = inImagePosition;
		newSprite.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		newSprite.name = inImageName;
		newSprite.layer = 15;
		newSprite.transform.SetParent(bytesCollection.transform);
		bytesCollectionList.Add (newSprite);
		

		GameObject spriteCollection=GameObject.Find ("SpriteCollection");
		if(spriteCollection!=null){
			spriteCollection.transform.SetParent(bytesCollection.transform);
			spriteCollection.name=inImageName+"/SpriteCollection";		

			bytesCollectionList.Add (spriteCollection);
		}

	}
	
	/// <summary>
	/// Immediately destroys every object recorded by LoadByteImageWithNamePosition and empties the
	/// list, so the next batch starts from nothing.
	/// </summary>
	void DestroyPreviousBytes(){
		if (bytesCollectionList.Count > 0) {
			
			for (int i=0; i< bytesCollectionList.Count; i++) {
				DestroyImmediate (bytesCollectionList [i]);
			}
			bytesCollectionList.Clear ();
		}
	}
	
	/// <summary>
	/// Redraws the page for presentLevel by resetting first and then enabling. The camera returns
	/// to its start, all ten stages and bars are hidden, and the buttons are refreshed before the
	/// page branch turns on its own objects. Page n shows stages 2n and 2n+1 and towns 2n+1 to
	/// 2n+3; page 2, for example, shows stages 4 and 5 and towns 5, 6 and 7.
	/// </summary>
	public void ChangeMapScreenImage ()
	{
		cameraPosition.transform.position = new Vector3(-14.41f ,-1800f , 600f);
		cameraPosition.GetComponent<Camera>().orthographicSize = 900f;
		for (int i = 0; i < 10; i++) {
			stage [i].SetActive (false);
			stageProgressBar [i].SetActive (false);
		}
		ButtonActiveCondition ();

		// Page 0 uses backGround 0 and shows only progress bar 1. The back collider is not placed
		// because that button is hidden on this page.
		if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 0) {
			nextCollider.transform.localPosition = new Vector3(-473.1f ,1998.4f , 0f);
			stageProgressBar [1].SetActive (true);
			backGround [0].SetActive (true);
			backGround [1].SetActive (false);
			backGround [2].SetActive (false);
			stage [0].SetActive (true);
			stage [1].SetActive (true);
			for(int i=0;i<3;i++){
				mapTown[i].SetActive(true);
			}
			mapTown[0].GetComponent<tk2dSprite>().SetSprite("WorldMaptown1");
			mapTown[1].GetComponent<tk2dSprite>().SetSprite("WorldMaptown2");
			mapTown[2].GetComponent<tk2dSprite>().SetSprite("WorldMaptown3");
			mapTown[0].transform.localPosition = new Vector3(-221.39f ,-1964.39f , 700f);
			mapTown[1].transform.localPosition = new Vector3(-219.99f ,-434.1058f , 700f);
			mapTown[2].transform.localPosition = new Vector3(-270f ,1373f , 700f);


		} else if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 1) {
			// Pages 1 to 4 all use backGround 1 with map2; only the colliders, progress bars,
			// stages and town markers differ.
			backCollider.transform.localPosition = new Vector3(-402f ,-2701.4f , 0f);
			nextCollider.transform.localPosition = new Vector3(-479.7f ,2007.3f , 0f);
			stageProgressBar [2].SetActive (true);
			stageProgressBar [3].SetActive (true);
			backGround [0].SetActive (false);
			backGround [1].SetActive (true);
			backGround [2].SetActive (false);
			stage [2].SetActive (true); 
			stage [3].SetActive (true); 
			for(int i=0;i<3;i++){
				mapTown[i].SetActive(true);
			}
			mapTown[0].GetComponent<tk2dSprite>().SetSprite("WorldMaptown3");
			mapTown[1].GetComponent<tk2dSprite>().SetSprite("WorldMaptown4");
			mapTown[2].GetComponent<tk2dSprite>().SetSprite("WorldMaptown5");
			mapTown[0].transform.localPosition = new Vector3(-283.99f ,-2115f , 700f);
			mapTown[1].transform.localPosition = new Vector3(-296.64f ,-393.9f , 700f);
			mapTown[2].transform.localPosition = new Vector3(-268f ,1366f , 700f);

		} else if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 2) {
			backCollider.transform.localPosition = new Vector3(-414f ,-2679.4f , 0f);
			nextCollider.transform.localPosition = new Vector3(-498.3f , 2001f , 0f);
			stageProgressBar [4].SetActive (true);
			stageProgressBar [5].SetActive (true);
			backGround [0].SetActive (false);
			backGround [1].SetActive (true);
			backGround [2].SetActive (false);
			stage [4].SetActive (true);
			stage [5].SetActive (true);
			for(int i=0;i<3;i++){
				mapTown[i].SetActive(true);
			}

			mapTown[0].transform.localPosition = new Vector3(-220.78f ,-2118f , 700f);
			mapTown[1].transform.localPosition = new Vector3(-293.8f ,-388.1f , 700f);
			mapTown[2].transform.localPosition = new Vector3(-264f ,1339.6f , 700f);

			mapTown[0].GetComponent<tk2dSprite>().SetSprite("WorldMaptown5");
			mapTown[1].GetComponent<tk2dSprite>().SetSprite("WorldMaptown6");
			mapTown[2].GetComponent<tk2dSprite>().SetSprite("WorldMaptown7");

		} else if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 3) {
			backCollider.transform.localPosition = new Vector3(-425.9f ,-2686.4f , 0f);
			nextCollider.transform.localPosition = new Vector3(-502.4f ,2000.2f ,  0f);
			stageProgressBar [6].SetActive (true);
			stageProgressBar [7].SetActive (true);
			backGround [2].SetActive (false);
			backGround [0].SetActive (false);
			backGround [1].SetActive (true);
			stage [6].SetActive (true);
			stage [7].SetActive (true);
			for(int i=0;i<3;i++){
				mapTown[i].SetActive(true);
			}
			mapTown[0].transform.localPosition = new Vector3(-251.82f ,-2146.67f , 700f);
			mapTown[1].transform.localPosition = new Vector3(-253.6f ,-381.22f , 700f);
			mapTown[2].transform.localPosition = new Vector3(-276.1f ,1350.23f , 700f);
			mapTown[0].GetComponent<tk2dSprite>().SetSprite("WorldMaptown7");
			mapTown[1].GetComponent<tk2dSprite>().SetSprite("WorldMaptown8");
			mapTown[2].GetComponent<tk2dSprite>().SetSprite("WorldMaptown9");

		}

		// The last page is checked separately. With a value outside 0 to 4 no branch runs, every
		// stage stays hidden and the backgrounds keep their previous state.
		if (Singleton<HKMonoDevelopSingleton>.Instance.presentLevel == 4) {

			stageProgressBar [8].SetActive (true);
			stageProgressBar [9].SetActive (true);
			backGround [0].SetActive (false);
			backGround [1].SetActive (true);
			backGround [2].SetActive (false);
			stage [8].SetActive (true);
			stage [9].SetActive (true);
			backCollider.transform.localPosition = new Vector3(-426.3f ,-2677.8f , 0f);
			nextCollider.transform.localPosition = new Vector3(-496.2f ,1999.3f ,  0f);
			// Only two towns remain on the last page, so the third marker is hidden.
			for(int i=0;i<2;i++){
				mapTown[i].SetActive(true);
			}
			mapTown[2].SetActive(false);
			mapTown[0].transform.localPosition = new Vector3(-289f ,-2146f , 700f);
			mapTown[1].transform.localPosition = new Vector3(-266f ,-379f , 700f);
			mapTown[0].GetComponent<tk2dSprite>().SetSprite("WorldMaptown9");
			mapTown[1].GetComponent<tk2dSprite>().SetSprite("WorldMaptown10");
		} 
	}

	/// <summary>
	/// Slides the side menu in. The first UI root found by tag, in the order UIIphone5, UIIphone,
	/// UIIpad and UIAd480X800, is told to disable its scroll button. The menu then tweens to the
	/// right-side x over half a second, and the object named Code stops camera movement; if no
	/// object is named Code, Find returns null and the call throws.
	/// </summary>
	void ShowButton(){
		if (GameObject.FindGameObjectWithTag ("UIIphone5") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIIphone5");
			obj.SendMessage ("DisableScrollButton");
		} else if (GameObject.FindGameObjectWithTag ("UIIphone") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIIphone");
			obj.SendMessage ("DisableScrollButton");
		} else if (GameObject.FindGameObjectWithTag ("UIIpad") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIIpad");
			obj.SendMessage ("DisableScrollButton");
		} else if (GameObject.FindGameObjectWithTag ("UIAd480X800") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIAd480X800");
			obj.SendMessage ("DisableScrollButton");
		}
		iTween.MoveTo (scrollObject, iTween.Hash ("x", rightSidePosition.transform.position.x, "time", 0.5f, "easetype", iTween.EaseType.linear));
		GameObject.Find ("Code").SendMessage ("DisableCameraMovement");
	}

	/// <summary>
	/// Reverses ShowButton over the given time, then starts EnableScrollButton by name, which waits
	/// before handing the scroll button back.
	/// </summary>
	public void HideButton(float time = 0.5f){
		iTween.MoveTo (scrollObject, iTween.Hash ("x", leftSidePosition.transform.position.x, "time", time, "easetype", iTween.EaseType.linear));
		GameObject.Find ("Code").SendMessage ("EnableCameraMovement");
		StartCoroutine("EnableScrollButton");
	}

	/// <summary>
	/// Parameterless wrapper that keeps the default 0.5 second slide.
	/// </summary>
	void HideScrollButton(){
		HideButton ();
	}

	/// <summary>
	/// Parameterless wrapper with a 0.65 second slide, used by every menu button handler below.
	/// </summary>
	void HideScroll(){
		HideButton (0.65f);
	}

	/// <summary>
	/// After 0.2 seconds, partway through the slide, the content scroll is reset to x 0 so the menu
	/// reopens at its start. The same tag search as ShowButton then re-enables the scroll button.
	/// </summary>
	IEnumerator EnableScrollButton(){
		yield return new WaitForSeconds (0.2f);
		contentScrollPosition = contentScroll.transform.localPosition;
		contentScrollPosition.x = 0f;
		contentScroll.transform.localPosition = contentScrollPosition;
		if (GameObject.FindGameObjectWithTag ("UIIphone5") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIIphone5");
			obj.SendMessage ("EnableScrollButton");
		} else if (GameObject.FindGameObjectWithTag ("UIIphone") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIIphone");
			obj.SendMessage ("EnableScrollButton");
		} else if (GameObject.FindGameObjectWithTag ("UIIpad") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIIpad");
			obj.SendMessage ("EnableScrollButton");
		} else if (GameObject.FindGameObjectWithTag ("UIAd480X800") != null) {
			obj = GameObject.FindGameObjectWithTag ("UIAd480X800");
			obj.SendMessage ("EnableScrollButton");
		}
	}

	/// <summary>
	/// Destroys the sprite collections and map2 copies stored by LoadBytesImage, so mapAssets must
	/// already have been filled by Start.
	/// </summary>
	void OnDisable ()
	{
		foreach (GameObject tempGameObject in mapAssets) {
			
			DestroyImmediate (tempGameObject);
		}
	}

	/// <summary>
	/// Each menu handler finds the instantiated device UI by its clone name, in the same device
	/// order as the tag search, sends it one message, and then closes the menu with HideScroll. If
	/// no UI is found, only the menu closes.
	/// </summary>
	void OnAchievementButtonClick(){
		if (GameObject.Find ("UIIphone5(Clone)") != null) {
			obj = GameObject.Find ("UIIphone5(Clone)");
			obj.SendMessage ("AchievementButtonClicked");
		} else if (GameObject.Find ("UIIphone(Clone)") != null) {
			obj = GameObject.Find ("UIIphone(Clone)");
			obj.SendMessage ("AchievementButtonClicked");
		} else if (GameObject.Find ("UIIpad(Clone)") != null) {
			obj = GameObject.Find ("UIIpad(Clone)");
			obj.SendMessage ("AchievementButtonClicked");
		} else if (GameObject.Find ("UIAd480X800(Clone)") != null) {
			obj = GameObject.Find ("UIAd480X800(Clone)");
			obj.SendMessage ("AchievementButtonClicked");
		}
		HideScroll ();
	}

	void OnMailButtonClick(){
		if (GameObject.Find ("UIIphone5(Clone)") != null) {
			obj = GameObject.Find ("UIIphone5(Clone)");
			obj.SendMessage ("mailButtonPressed");
		} else if (GameObject.Find ("UIIphone(Clone)") != null) {
			obj = GameObject.Find ("UIIphone(Clone)");
			obj.SendMessage ("mailButtonPressed");
		} else if (GameObject.Find ("UIIpad(Clone)") != null) {
			obj = GameObject.Find ("UIIpad(Clone)");
			obj.SendMessage ("mailButtonPressed");
		} else if (GameObject.Find ("UIAd480X800(Clone)") != null) {
			obj = GameObject.Find ("UIAd480X800(Clone)");
			obj.SendMessage ("mailButtonPressed");
		}
		HideScroll ();
	}

	/// <summary>
	/// Asks the found UI root to open the character store.
	/// </summary>
	void OnShoptButtonClick(){
		if (GameObject.Find ("UIIphone5(Clone)") != null) {
			obj = GameObject.Find ("UIIphone5(Clone)");
			obj.SendMessage ("CharacterStore");
		} else if (GameObject.Find ("UIIphone(Clone)") != null) {
			obj = GameObject.Find ("UIIphone(Clone)");
			obj.SendMessage ("CharacterStore");
		} else if (GameObject.Find ("UIIpad(Clone)") != null) {
			obj = GameObject.Find ("UIIpad(Clone)");
			obj.SendMessage ("CharacterStore");
		} else if (GameObject.Find ("UIAd480X800(Clone)") != null) {
			obj = GameObject.Find ("UIAd480X800(Clone)");
			obj.SendMessage ("CharacterStore");
		}
		HideScroll ();
	}

	void OnGardenButtonClick(){
		if (GameObject.Find ("UIIphone5(Clone)") != null) {
			obj = GameObject.Find ("UIIphone5(Clone)");
			obj.SendMessage ("GardenButton");
		} else if (GameObject.Find ("UIIphone(Clone)") != null) {
			obj = GameObject.Find ("UIIphone(Clone)");
			obj.SendMessage ("GardenButton");
		} else if (GameObject.Find ("UIIpad(Clone)") != null) {
			obj = GameObject.Find ("UIIpad(Clone)");
			obj.SendMessage ("GardenButton");
		} else if (GameObject.Find ("UIAd480X800(Clone)") != null) {
			obj = GameObject.Find ("UIAd480X800(Clone)");
			obj.SendMessage ("GardenButton");
		}
		HideScroll ();
	}

	/// <summary>
	/// Sets up the tutorial: every other menu button and badge is moved to layer 8, the garden
	/// button is brought to world z 0, and ShowButton slides the menu open.
	/// </summary>
	public void StartGardenTutorial()
	{
		Debug.LogError("On start Garden tutorial......>>>>>");
		shopButtonGraphic.layer = 8;
		shopButton.layer = 8;
		multiPlayerButton.layer = 8;
		multiPlayerButtonGraphic.layer = 8;
		mailButton.layer = 8;
		achvBtn.layer = 8;
		achvBtnGraphics.layer = 8;
		scrollBackButton.layer = 8;
		scroolBackButtonGraphic.layer = 8;
		numberOfmailMulti.layer = 8;
		numberOfmailMultiGraphic.layer = 8;
		numberOfmailMultiGraphicDummy.layer = 8;
		tempPosition = gardenButton.transform.position;
		tempPosition.z= 0f;
		gardenButton.transform.position = tempPosition;
		ShowButton ();
	}	

	/// <summary>
	/// Same setup as StartGardenTutorial, with the shop button left as the one in front.
	/// </summary>
	public void StartShopTutorial()
	{
		Debug.LogError("On start Shop tutorial......>>>>>");
		gardenButtonGraphic.layer = 8;
		gardenButton.layer = 8;
		multiPlayerButton.layer = 8;
		multiPlayerButtonGraphic.layer = 8;
		mailButton.layer = 8;
		achvBtn.layer = 8;
		achvBtnGraphics.layer = 8;
		scrollBackButton.layer = 8;
		scroolBackButtonGraphic.layer = 8;
		numberOfmailMulti.layer = 8;
		numberOfmailMultiGraphic.layer = 8;
		numberOfmailMultiGraphicDummy.layer = 8;
		tempPosition = shopButton.transform.position;
		tempPosition.z= 0f;
		shopButton.transform.position = tempPosition;
		ShowButton ();
	}

	/// <summary>
	/// Hides the new-item marker; EnableExclamation shows it again.
	/// </summary>
	public void DisableExclamation()
	{
		newItemAvailable.gameObject.SetActive (false);
	}

	public void EnableExclamation()
	{
		newItemAvailable.gameObject.SetActive (true);
	}
}
