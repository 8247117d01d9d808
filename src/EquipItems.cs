/*
 * Turns each listed item ID into an item from the item database, gives it a random quality and
 * level, and equips it on this object's equipment component (added if missing). The script then
 * removes itself, so this runs once.
 */
using UnityEngine;

/// <summary>
/// Simple example script that equips itself with the specified item(s).
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			var equip = GetComponent<InvEquipment>();
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Quality is drawn from 0 to 11, because the integer Random.Range excludes its upper
			// bound.
			int qualities = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int val = itemIDs[i];
				var baseItem = InvDatabase.FindByID(val);

				if (baseItem != null)
				{
					var item = new InvGameItem(val, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualities);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equip.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + val);
			}
		}
		Destroy(this);
	}
}
