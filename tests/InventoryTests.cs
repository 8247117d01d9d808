/*
 * Drives the Inventory scene from Scenes through its equipment, random-item button, attachment
 * points and click slots. Each test loads a fresh scene and runs one 0.02 s frame, so EquipItems
 * has run and the slot labels show the current items.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest {

	const InvBaseItem.Slot Helm = InvBaseItem.Slot.Helm;
	const InvBaseItem.Slot Weapon = InvBaseItem.Slot.Weapon;

	/// <summary>The scene after its first frame, when EquipItems has run.</summary>
	InvEquipment Load () {
		Scenes.Load("Inventory");
		Scenes.Wait(0.02f);
		return Get<InvEquipment>("Player");
	}

	[Fact]
	public void EquipItemsEquipsTheListedIdsAndRemovesItself () {
		InvEquipment equipment = Load();
		InvGameItem helm = equipment.GetItem(Helm);
		Assert.Equal("Iron Helm", helm.name);
		// Quality has twelve values, 0 to 11.
		Assert.InRange((int)helm.quality, 0, 11);
		Assert.InRange(helm.itemLevel, helm.baseItem.minItemLevel, helm.baseItem.maxItemLevel);
		Assert.Equal("Sword", equipment.GetItem(Weapon).name);
		// 9 is no item's id in the scene's database.
		Assert.Contains("Can't resolve the item ID of 9", Err.ToString());
		Assert.Null(equipment.GetComponent<EquipItems>());
	}

	[Fact]
	public void RandomItemEquipsAnItemOfTheFirstDatabaseUnlessItHasNoEquipment () {
		InvEquipment equipment = Load();
		equipment.Replace(Helm, null);
		equipment.Replace(Weapon, null);
		Tap("RandomItem", "OnClick");
		InvGameItem item = equipment.GetItem(Helm) ?? equipment.GetItem(Weapon);
		// Scenes gives each item an id equal to its index, so the id indexes the list.
		Assert.Same(InvDatabase.list[0].items[item.id], item.baseItem);
		equipment.Replace(item.baseItem.slot, null);
		// With no equipment the click must equip nothing.
		Get<EquipRandomItem>("RandomItem").equipment = null;
		Tap("RandomItem", "OnClick");
		Assert.Null(equipment.GetItem(Helm) ?? equipment.GetItem(Weapon));
	}

	[Fact]
	public void TheEquippedPrefabStandsAtItsAttachmentPoint () {
		InvEquipment equipment = Load();
		GameObject sword = GameObject.Find("Sword(Clone)");
		Assert.Same(GameObject.Find("WeaponPoint").transform, sword.transform.parent);
		// WeaponPoint sits at local (1, 1, 0) under Player at the origin.
		Assert.Equal(1f, sword.transform.position.x);
		equipment.Replace(Weapon, new InvGameItem(2, InvDatabase.FindByID(2)));
		Scenes.Wait(0.02f);
		// Equipping another item of the same base keeps the clone in place.
		Assert.Same(sword, GameObject.Find("Sword(Clone)"));
		equipment.Replace(Weapon, new InvGameItem(3, InvDatabase.FindByID(3)));
		Scenes.Wait(0.02f);
		Assert.Null(GameObject.Find("Sword(Clone)"));
		Assert.NotNull(GameObject.Find("Axe(Clone)"));
		equipment.Replace(Weapon, null);
		Scenes.Wait(0.02f);
		Assert.Null(GameObject.Find("Axe(Clone)"));
	}

	[Fact]
	public void ClicksMoveAnItemBetweenAnEquipmentSlotAndTheBag () {
		InvEquipment equipment = Load();
		Assert.Equal("Iron Helm", Get<UILabel>("HelmSlot").text);
		// The first click lifts the helm onto the cursor and the second drops it in BagSlot1.
		// Labels change only in Update, hence the frame that follows.
		Tap("HelmSlot", "OnClick");
		Tap("BagSlot1", "OnClick");
		Scenes.Wait(0.02f);
		Assert.Null(equipment.GetItem(Helm));
		Assert.Equal(new[] { "", "Iron Helm" }, new[] { Get<UILabel>("HelmSlot").text, Get<UILabel>("BagSlot1").text });
		Tap("BagSlot1", "OnClick");
		Tap("HelmSlot", "OnClick");
		Scenes.Wait(0.02f);
		Assert.Equal(new[] { "Iron Helm", "" }, new[] { Get<UILabel>("HelmSlot").text, Get<UILabel>("BagSlot1").text });
	}
}
