using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
/// <summary>
/// One ItemBuyButton an item, made under this object; notification is posted when one is chosen.
/// </summary>
public class ItemListCtrl : MonoBehaviour {
	public string notification;
	public List<GameObject> list = new List<GameObject> ();

	public void CreatList (List<GDEItemData> items) {
		foreach (GameObject gobj in list) {
			Destroy (gobj);
		}
		list.Clear ();
		foreach (GDEItemData item in items) {
			GameObject gobj = new GameObject (item.Key);
			gobj.transform.SetParent (transform, false);
			gobj.AddComponent<ItemBuyButton> ().data = item;
			list.Add (gobj);
		}
	}
}
