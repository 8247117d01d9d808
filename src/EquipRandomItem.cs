using UnityEngine;

/// <summary>
/// Simple example script that equips itself with a random set of items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is used, and the list index is passed as the item ID.
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualities = 12;
		// Integer Random.Range excludes the upper bound, so the index is always within the list.
		int itemID = Random.Range(0, items.Count);
		var baseItem = items[itemID];
		var item = new InvGameItem(itemID, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualities);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
