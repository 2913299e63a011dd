using UnityEngine;
using GameDataEditor;
public class ItemBuyButton : MonoBehaviour {
	public GDEItemData data;

	/// <summary>
	/// An unlocked item becomes the selected one of its list, and the list's notification is posted.
	/// </summary>
	public void OnClick (bool flag) {
		if (!data.isunlcok) {
			return;
		}
		ItemListCtrl owner = transform.parent.GetComponent<ItemListCtrl> ();
		foreach (GameObject gobj in owner.list) {
			gobj.GetComponent<ItemBuyButton> ().data.isSelected = false;
		}
		data.isSelected = true;
		NotificationCenter.DefaultCenter.PostNotification (this, owner.notification);
	}
}
