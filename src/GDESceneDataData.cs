/*
 * One scene's record, with its unlock prices, built by field name from the data file.
 */
namespace GameDataEditor {
	public class GDESceneDataData {
		public string Key;
		public string viewImage;
		public int money;
		public string usd;
		public string sceneShowName;
		public bool isunlcok;
		public int watchad;
		public string paykey;
	}
}
