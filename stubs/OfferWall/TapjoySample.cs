// Stand-in for the offer wall add-on (Tapjoy), not a rebuild: there is no offer service here. It counts
// how often the wall was shown and keeps the keys of the actions reported.
using System.Collections.Generic;
using UnityEngine;

public class TapjoySample : MonoBehaviour
{
    public int offersShown;
    public readonly List<string> actionsCompleted = new List<string>();

    public void CallOffers() { offersShown++; Debug.Log("Offer wall shown"); }

    public void PayPerActionComplete(string key) { actionsCompleted.Add(key); Debug.Log("Action reported: " + key); }
}
