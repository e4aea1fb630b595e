/*
 * Runs a garden tutorial as a numbered sequence of steps, driven by the tutorialGardenPlayed
 * counter on the HKSingletonClass instance. Awake loads and parses the tutorial JSON and starts
 * StartTutorialGarden, which performs only the step matching the counter's current value and then
 * advances the counter by one. Each step shows a localized line from GetTutorialDescription, moves
 * UI objects along z and reparents the circleAndHand pointer onto the control to tap next. Later
 * steps reuse objects found by earlier steps and kept in fields, so on one instance the steps must
 * run in counter order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSONOriginal;


[Serializable]
public class HKTutorialGarden : MonoBehaviour {
    /// <summary>
    /// Switched on at the start of every step and switched off again only in the counter-2 step.
    /// </summary>
    public tk2dUIItem tutorialScreenButton;
    
    public EasyFontTextMesh tutorialMessages;
    
    /// <summary>
    /// Pointer highlight: each step that shows it reparents it under the target and sets local
    /// position (0, 0, -5); the counter-2 and counter-4 steps hand it back to this object's
    /// transform.
    /// </summary>
    public GameObject circleAndHand; 
    /// <summary>
    /// Holds the last localized text fetched, before its escaped line breaks are converted for
    /// display.
    /// </summary>
    private string message = "";
    
    // JSON text to process.
    private string _TutorialDetails = "";
    
    /// <summary>
    /// Parsed in Awake from _TutorialDetails; only its "Garden" entry is read.
    /// </summary>
    private IDictionary _TutorialData;
    
    
    /// <summary>
    /// Found by name in the counter-0 step and moved again in the counter-1 step, so that step
    /// depends on the counter-0 step having run on this instance.
    /// </summary>
    private GameObject decorationButton;
    /// <summary>
    /// Found in the counter-1 step; its z is changed again by the counter-4 and counter-5 steps.
    /// </summary>
    private GameObject itemsFurnitureScroll_H;
    
    /// <summary>
    /// The child named ChairWooden01 found in the counter-1 step; its z is set to -40 there and
    /// reset to 0 in the counter-2 step.
    /// </summary>
    private GameObject buyFurnitureFrame;
    
    /// <summary>
    /// The child named character found in the counter-3 step; its z goes to -40 there and back to 0
    /// in the counter-4 step.
    /// </summary>
    private GameObject charcterFrame;
    
    public GameObject confirmUiBg;
    public virtual void Awake() {
        
        // Loads GameData/HKTutorialData from a Resources folder as text and parses it with
        // MiniJSON; the result is cast to IDictionary, so the file's top level must be a JSON
        // object.
        TextAsset bindata = (TextAsset)Resources.Load("GameData/HKTutorialData", typeof(TextAsset));
        _TutorialDetails = bindata.text;
        _TutorialData = (IDictionary)Json.Deserialize(_TutorialDetails);
        // StartCoroutine runs the coroutine at once up to its first yield, so for every counter
        // value except 1 the whole step finishes before the repositioning below.
        StartCoroutine(StartTutorialGarden());
        // Positions are changed one axis at a time through a copy, because Transform.position
        // returns a Vector3 value whose fields cannot be set in place.
        Vector3 temp = confirmUiBg.transform.position;
        temp.y = 50;
        confirmUiBg.transform.position = temp;
        
        temp = tutorialMessages.transform.position;
        temp.y = -25;
        tutorialMessages.transform.position = temp;
    }
    
    /// <summary>
    /// Performs one tutorial step per call, chosen by the counter; a counter of 6 or more matches
    /// no branch, and the call only activates tutorialScreenButton.
    /// </summary>
    public virtual IEnumerator StartTutorialGarden() {
        IList mapScreenArray = (IList)_TutorialData["Garden"];
        tutorialScreenButton.gameObject.SetActive(true);
        if (HKSingletonClass.GetInstance().tutorialGardenPlayed == 0) {
            message = GetTutorialDescription(0);
            
            // The localized text stores line breaks as the two characters backslash and n; Replace
            // turns each such pair into a real newline.
            tutorialMessages.Text = message.Replace("\\n", "\n");
            
            decorationButton = GameObject.Find("DecorationButton");
            
            Vector3 temp = decorationButton.transform.localPosition;
            temp.z = 45;
            decorationButton.transform.localPosition = temp;
            circleAndHand.SetActive(true);
            // Reparenting keeps the pointer's world position, so its local position is reset right
            // after to place it on the button.
            circleAndHand.transform.parent = decorationButton.transform;
            
            circleAndHand.transform.localPosition = new Vector3(0, 0, -5);
            // Advancing the counter here means the next call runs the counter-1 step.
            HKSingletonClass.GetInstance().tutorialGardenPlayed = 1;
        }
        else if (HKSingletonClass.GetInstance().tutorialGardenPlayed == 1) {
            circleAndHand.SetActive(false);
            message = GetTutorialDescription(1);
            
            tutorialMessages.Text = message.Replace("\\n", "\n");
            
            Vector3 temp = decorationButton.transform.localPosition;
            temp.z = 91;
            decorationButton.transform.localPosition = temp;
            
            itemsFurnitureScroll_H = GameObject.Find("ItemsFurnitureScroll_H");
            
            itemsFurnitureScroll_H.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
            
            // Scans every Transform under the scroll area, the root included; if several are named
            // ChairWooden01, the last one found wins.
            foreach (Transform allChildrenFurniture in itemsFurnitureScroll_H.GetComponentsInChildren(typeof(Transform))) {
                if (allChildrenFurniture.name == "ChairWooden01") {
                    buyFurnitureFrame = allChildrenFurniture.gameObject;
                }
            }
            
            temp = buyFurnitureFrame.transform.localPosition;
            temp.z = -40;
            buyFurnitureFrame.transform.localPosition = temp;
            
            Transform circleAndHandNewPos = null;
            // The only yield in the coroutine: the BuyButton search and the change of the counter
            // to 2 happen half a second after the rest of this step.
            yield return new WaitForSeconds(0.5f);
            // circleAndHandNewPos ends as the last child named BuyButton under the chair frame.
            foreach (Transform allChildrenChair in buyFurnitureFrame.GetComponentsInChildren(typeof(Transform))) {
                if (allChildrenChair.name == "BuyButton") {
                    circleAndHandNewPos = allChildrenChair;
                }
            }
            circleAndHand.transform.parent = circleAndHandNewPos.transform;
            circleAndHand.transform.localPosition = new Vector3(0, 0, -5);
            circleAndHand.SetActive(true);
            
            HKSingletonClass.GetInstance().tutorialGardenPlayed = 2;
            
        }
        else if (HKSingletonClass.GetInstance().tutorialGardenPlayed == 2) {
            tutorialScreenButton.gameObject.SetActive(false);
            tutorialMessages.Text = string.Empty;
            circleAndHand.SetActive(false);
            
            Vector3 temp = buyFurnitureFrame.transform.localPosition;
            temp.z = 0;
            buyFurnitureFrame.transform.localPosition = temp;
            circleAndHand.transform.parent = this.transform;
            
            HKSingletonClass.GetInstance().tutorialGardenPlayed = 3;
            // Stores 2 under TutorialSixPlayed in PlayerPrefs; the counter-5 step later stores 1
            // under the same key.
            PlayerPrefs.SetInt("TutorialSixPlayed", 2);
        }
        else if (HKSingletonClass.GetInstance().tutorialGardenPlayed == 3) {
            // The message list is indexed 0 to 4 across the counter-0, 1, 3, 4 and 5 steps; the
            // counter-2 step clears the text instead.
            message = GetTutorialDescription(2);
            
            tutorialMessages.Text = message.Replace("\\n", "\n");
            
            GameObject itemSBarScroll_H = GameObject.Find("ItemSBarScroll_H");
            itemSBarScroll_H.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
            
            foreach (Transform allChildrenCharacter in itemSBarScroll_H.GetComponentsInChildren(typeof(Transform))) {
                if (allChildrenCharacter.name == "Content") {
                    Vector3 contentPos = allChildrenCharacter.localPosition;
                    // Shifts the Content child of the item bar to local x -515; the character
                    // child found in the same scan becomes the pointer's target.
                    contentPos.x = -515;
                    allChildrenCharacter.localPosition = contentPos;
                }
                
                if (allChildrenCharacter.name == "character") {
                    charcterFrame = allChildrenCharacter.gameObject;
                }
            }
            
            circleAndHand.transform.parent = charcterFrame.transform;
            circleAndHand.transform.localPosition = new Vector3(0, 0, -5);
            circleAndHand.SetActive(true);
            
            Vector3 temp = charcterFrame.transform.localPosition;
            temp.z = -40;
            charcterFrame.transform.localPosition = temp;
            
            HKSingletonClass.GetInstance().tutorialGardenPlayed = 4;
        }
        else if (HKSingletonClass.GetInstance().tutorialGardenPlayed == 4) {
            
            Vector3 temp = charcterFrame.transform.localPosition;
            temp.z = 0;
            charcterFrame.transform.localPosition = temp;
            
            
            message = GetTutorialDescription(3);
            
            tutorialMessages.Text = message.Replace("\\n", "\n");
            circleAndHand.SetActive(false);
            circleAndHand.transform.parent = this.transform;
            
            // Sets the furniture scroll area's z to 45 for this step; the counter-5 step moves it
            // to 86.
            temp = itemsFurnitureScroll_H.transform.localPosition;
            temp.z = 45;
            itemsFurnitureScroll_H.transform.localPosition = temp;
            
            HKSingletonClass.GetInstance().tutorialGardenPlayed = 5;
        }
        else if (HKSingletonClass.GetInstance().tutorialGardenPlayed == 5) {
            
            Vector3 temp = itemsFurnitureScroll_H.transform.localPosition;
            temp.z = 86;
            itemsFurnitureScroll_H.transform.localPosition = temp;
            
            message = GetTutorialDescription(4);
            
            tutorialMessages.Text = message.Replace("\\n", "\n");
                        
            // The pointer now targets the object named HKMapButton; unlike the other targets, its
            // world z rather than its local z is set.
            GameObject backButton = GameObject.Find("HKMapButton");
            circleAndHand.transform.parent = backButton.transform;
            circleAndHand.transform.localPosition = new Vector3(0, 0, -5);
            circleAndHand.SetActive(true);
            
            temp = backButton.transform.position;
            temp.z = 42;
            backButton.transform.position = temp;
            
            PlayerPrefs.SetInt("TutorialSixPlayed", 1);
            
            // Counter value 6 ends the sequence, since no branch matches it.
            HKSingletonClass.GetInstance().tutorialGardenPlayed = 6;
        }
        else {
        }
    }
    
    /// <summary>
    /// Returns entry _message of the "Garden" tutorial list for the current language. The language
    /// name or code from HKMonoDevelopSingleton picks a key in _LocalizationData; for example "de"
    /// selects "GE" and "ko" selects "KR". Matching is exact and case-sensitive, so any unmatched
    /// value, "fr" included, falls back to "EN".
    /// </summary>
    public virtual string GetTutorialDescription(int _message) {
        IDictionary dataLibrary = Singleton<HKMonoDevelopSingleton>.Instance._LocalizationData;
        string systemLanguage = Singleton<HKMonoDevelopSingleton>.Instance.systemLanguageIs;
        IDictionary languageData;
        if (systemLanguage == "French" || systemLanguage == "FR") {
            languageData = dataLibrary["FR"] as IDictionary;
        }
        else if (systemLanguage == "German" ||
                 systemLanguage == "GE" ||
                 systemLanguage == "de" ||
                 systemLanguage == "DE") {
            languageData = dataLibrary["GE"] as IDictionary;
        }
        else if (systemLanguage == "Italiano" || systemLanguage == "IT") {
            languageData = dataLibrary["IT"] as IDictionary;
        }
        else if (systemLanguage == "Portuguese" || systemLanguage == "PT") {
            languageData = dataLibrary["PT"] as IDictionary;
        }
        else if (systemLanguage == "Spanish" || systemLanguage == "ES") {
            languageData = dataLibrary["ES"] as IDictionary;
        }
        else if (systemLanguage == "Japanese" ||
                 systemLanguage == "JA" ||
                 systemLanguage == "JP" ||
                 systemLanguage == "ja" ||
                 systemLanguage == "jp") {
            languageData = dataLibrary["JP"] as IDictionary;
        }
        else if (systemLanguage == "Korean" || systemLanguage == "KO" || systemLanguage == "ko") {
            languageData = dataLibrary["KR"] as IDictionary;
        }
        else if (systemLanguage == "TraditionalChinese" ||
                 systemLanguage == "TC" ||
                 systemLanguage == "zh-Hant" ||
                 systemLanguage == "ZH-HANT") {
            languageData = dataLibrary["TC"] as IDictionary;
        }
        else if (systemLanguage == "Chinese" ||
                 systemLanguage == "SC" ||
                 systemLanguage == "zh-Hans" ||
                 systemLanguage == "ZH-HANS") {
            languageData = dataLibrary["SC"] as IDictionary;
        }
        else {
            languageData = dataLibrary["EN"] as IDictionary;
        }
        // The chosen language entry must hold tutorial, then Garden, as a list; _message indexes
        // it directly, so values 0 to 4 need five entries.
        IDictionary tutorials = languageData["tutorial"] as IDictionary;
        IList tutorialData = tutorials["Garden"] as IList;
        string description = (string)tutorialData[_message];
        string newString = null;
        // Karaoke
        string[] characterNames = new string[] {"Hello Kitty",
                "Cinnamoroll",
                "My Melody",
                "Badtz Maru",
                "Keroppi",
                "Lala",
                "Kiki",
                "Pom Pom Purin",
                "Mary White",
                "George White",
                "Mimi",
                "Dear Daniel",
                "Chococat"};
        // In PetKaraoke, each listed name found in the text is replaced at every occurrence by
        // PrettyPetCharacterName's result, checking names in array order; for example, each
        // "Keroppi" in the text becomes the returned string, which is also logged.
        if (Singleton<HKMonoDevelopSingleton>.Instance.currentGameName == HKMonoDevelopSingleton.GameName.PetKaraoke) {
            for (int nameIndex = 0; nameIndex < characterNames.Length; nameIndex++)
            {
                if (description.Contains(characterNames[nameIndex]))
                {
                    newString = Singleton<HKMonoDevelopSingleton>.Instance.PrettyPetCharacterName(characterNames[nameIndex]);
                    Debug.Log(newString);
                    description = description.Replace(characterNames[nameIndex], newString);
                }
            }
        }
        return description;
    }
    
    public virtual void Main() {
    }

}
