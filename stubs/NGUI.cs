// Small working replacement for the parts of the NGUI interface kit that the game's scripts use:
// labels, sliders, NGUITools.RandomRange and the inventory classes of the equipment examples,
// written from those scripts' calls. It draws nothing.
using UnityEngine;
using System.Collections.Generic;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	float mValue;
	/// <summary>Kept within 0 to 1 as it is set.</summary>
	public float sliderValue { get { return mValue; } set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); } }
}

public static class NGUITools {
	/// <summary>Both ends included.</summary>
	public static int RandomRange (int min, int max) { return Random.Range(min, max + 1); }
}

public class InvBaseItem {
	public enum Slot { None, Helm, Weapon }
	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject prefab;
}

public class InvGameItem {
	public enum Quality { Poor, Common, Fine, Good, Solid, Keen, Rare, Choice, Superb, Heroic, Mythic, Divine }
	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;
	public InvGameItem (int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }
	public string name { get { return baseItem.name; } }
}

public class InvDatabase : MonoBehaviour {
	/// <summary>The databases of the loaded scene, in the order they woke.</summary>
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake () {
		list.RemoveAll(d => !Engine.objects.Contains(d.gameObject));
		list.Add(this);
	}

	public static InvBaseItem FindByID (int id) {
		foreach (InvDatabase db in list) foreach (InvBaseItem item in db.items) if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour {
	InvGameItem[] mItems = new InvGameItem[3];

	public void Equip (InvGameItem item) { Replace(item.baseItem.slot, item); }

	public InvGameItem GetItem (InvBaseItem.Slot slot) { return mItems[(int)slot]; }

	/// <summary>Puts item in slot and hands its prefab to that slot's attachment point; returns the
	/// item held before. An item of another slot is given back.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item) {
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.prefab : null);
		return prev;
	}
}

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem (int slot) { return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null; }

	public InvGameItem Replace (int slot, InvGameItem item) {
		if (slot < 0 || slot >= maxItemCount) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>A click swaps the item held on the cursor with the slot's; the label shows the slot's item.</summary>
public abstract class UIItemSlot : MonoBehaviour {
	public UILabel label;
	static InvGameItem mCursor;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	void OnClick () { mCursor = Replace(mCursor); }

	void Update () {
		InvGameItem item = observedItem;
		label.text = (item != null) ? item.name : "";
	}
}
