/*
 * Runs once at Start and shows the free-problem frame only when the shared isAgeBelow flag is
 * false. When the flag is true, the frame is hidden.
 */
using UnityEngine;

public class HKFreePointButton : MonoBehaviour {
	
	public tk2dUILayout freeProblemFrame;
    public bool offerWallEnabled = false;
	
	// Use this for initialization
	void Start () {

		if (Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow == true) {
			freeProblemFrame.gameObject.SetActive(false);
		}
		else if (Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow == false) {
			freeProblemFrame.gameObject.SetActive(true);
		}
	}
}
