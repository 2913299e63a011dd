// Stand-in for the ad and billing services. No store is here: a purchase answers unpaid unless a
// test's own call sets answerPaid. A reward ad plays and completes at once.
using UnityEngine;

public class SDKComponent : MonoBehaviour {
	public virtual void BuySucceeded () {}
	public virtual void OnRewardAdCompleted () {}
}

public class SDKManager {
	static SDKManager instance;
	/// <summary>For tests only.</summary>
	public bool answerPaid;

	public static SDKManager Instance () { return instance ?? (instance = new SDKManager ()); }

	public void BillItem (SDKComponent component, string key) {
		if (!answerPaid) {
			Debug.Log ("Billing: " + key + " not bought");
			return;
		}
		component.BuySucceeded ();
	}

	public void WatchRewardAd (SDKComponent component) {
		Debug.Log ("Reward ad played");
		component.OnRewardAdCompleted ();
	}
}
