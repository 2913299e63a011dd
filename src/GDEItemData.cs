/*
 * An item record; ItemBuyButton selects it only when it is unlocked.
 */
namespace GameDataEditor {
	public class GDEItemData {
		public string Key;
		public bool isunlcok;
		public bool isSelected;
	}
}
