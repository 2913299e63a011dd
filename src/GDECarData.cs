/*
 * Plain data for one car, built by field name from the data file. Key receives the entry's key,
 * and the item fields hold entries looked up by key.
 */
using System.Collections.Generic;

namespace GameDataEditor {
	public class GDECarData {
		public string Key;
		public string toshow;
		public bool isunlcok;
		public int nowLevel;
		public float speed;
		public float speedAdd;
		public float handl;
		public float handlAdd;
		public float upDateMoney;
		public float money;
		public string buyItNowKey;
		public string buyItNowPrice;
		public string fullUpdatekey;
		public GDEItemData nowpaint;
		public GDEItemData nowwheel;
		public List<GDEItemData> paint_list;
		public List<GDEItemData> wheel_list;
		public List<GDEItemData> borad_list;
	}
}
