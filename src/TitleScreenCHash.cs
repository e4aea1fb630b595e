using UnityEngine;

/// <summary>
/// The title screen's sign-in to the platform's game services, on the object named "TitleScreenCHash".
/// </summary>
public class TitleScreenCHash : MonoBehaviour {

	public GameObject googleButton;

	public void OnCallGoogle () {
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log ("Game services sign-in: " + success);
		});
	}

	/// <summary>
	/// The sign-in button is shown only to a player who is not marked under thirteen.
	/// </summary>
	public void CheckAgeBelow () {
		googleButton.SetActive (!Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow);
	}
}
