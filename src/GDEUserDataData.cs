/*
 * The player's record; Main.GetUserData builds it from the UserData entry.
 */
namespace GameDataEditor {
	public class GDEUserDataData {
		public int money;
		public string nowcar;
		public int nowlevel;
		public string nowScene;
	}
}
