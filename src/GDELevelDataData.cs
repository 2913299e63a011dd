/*
 * One level's record, built by field name from the data file.
 */
namespace GameDataEditor {
	public class GDELevelDataData {
		public string Key;
		public string belongscene;
		public int nowStars;
		public bool isunlcok;
	}
}
