/*
 * Drives one age-gate button. It shows a year, or a month padded to two digits, on an
 * EasyFontTextMesh. When clicked, it writes its own GameObject name into the selectAge or
 * selectMonth field of the HKAgeGate on each gate object it can find. It then calls DiffenceinYear
 * or MonthAssign on that gate.
 */
using UnityEngine;

public class HKAge : MonoBehaviour {

	public EasyFontTextMesh year;
    public tk2dSprite image;

	public void AssignYear (string yr) 
    {
        year.Text = yr;	
	}

	public void AssignMonth (string mnth) 
	{
		// int.Parse throws on text that is not a whole number, so mnth must be numeric; for
		// example "7" gives 7, which is below 10, so "07" is shown, while "12" is shown as is.
		int monthNumber = int.Parse (mnth);
		if (monthNumber < 10) {
		
			year.Text = "0" + mnth;
		
		} else {
		
			year.Text = mnth;
		
		}
	}

   

    public void OnChangeScale()
    {
        image.scale = new Vector3(0.8f, 1f, 1f);
    }


	private void OnClickAge()
	{	
		// The MoreAppConfirmScreen gate is skipped in the titleHKWorld scene. The other two gates
		// are checked on their own, so one click can update several gates. In each block the name
		// is assigned before the gate method is called on the same component. A found object
		// without HKAgeGate gives a null component and throws.
		if (Application.loadedLevelName != "titleHKWorld" && GameObject.Find ("MoreAppConfirmScreen") != null) {

			GameObject.Find ("MoreAppConfirmScreen").GetComponent<HKAgeGate> ().selectAge = gameObject.name;
			GameObject.Find ("MoreAppConfirmScreen").GetComponent<HKAgeGate> ().DiffenceinYear ();
		}

		if (GameObject.Find ("AgeGateCamera") != null) {
		
			GameObject.Find ("AgeGateCamera").GetComponent<HKAgeGate> ().selectAge = gameObject.name;
			GameObject.Find ("AgeGateCamera").GetComponent<HKAgeGate> ().DiffenceinYear ();
		}

		if (GameObject.Find ("AgeGateCameraMap") != null) {
		
			GameObject.Find ("AgeGateCameraMap").GetComponent<HKAgeGate> ().selectAge = gameObject.name;
			GameObject.Find ("AgeGateCameraMap").GetComponent<HKAgeGate> ().DiffenceinYear ();
		}
	}

	void OnClickMonth()
	{
		// Same pattern as OnClickAge, but it fills selectMonth and calls MonthAssign instead.
		Debug.LogError ("On Click Month.....>>>>>>");
		if (Application.loadedLevelName != "titleHKWorld" && GameObject.Find ("MoreAppConfirmScreen") != null) {

			GameObject.Find ("MoreAppConfirmScreen").GetComponent<HKAgeGate> ().selectMonth = gameObject.name;
			GameObject.Find ("MoreAppConfirmScreen").GetComponent<HKAgeGate> ().MonthAssign ();
		}

		if (GameObject.Find ("AgeGateCamera") != null) {

			GameObject.Find ("AgeGateCamera").GetComponent<HKAgeGate> ().selectMonth = gameObject.name;
			GameObject.Find ("AgeGateCamera").GetComponent<HKAgeGate> ().MonthAssign ();
		}

		if (GameObject.Find ("AgeGateCameraMap") != null) {

			GameObject.Find ("AgeGateCameraMap").GetComponent<HKAgeGate> ().selectMonth = gameObject.name;
			GameObject.Find ("AgeGateCameraMap").GetComponent<HKAgeGate> ().MonthAssign ();
		}

	}
}
