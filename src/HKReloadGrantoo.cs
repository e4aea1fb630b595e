/*
 * Frees unreferenced loaded assets every time this object becomes enabled.
 */
using UnityEngine;

public class HKReloadGrantoo : MonoBehaviour {

	void OnEnable () {
		Resources.UnloadUnusedAssets ();
	}
}
