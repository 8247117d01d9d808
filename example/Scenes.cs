/*
 * Builds each named scene in code and runs the game's frames. Load hands Engine the scene names
 * and Build, and Engine then calls Build while its building flag is set. Components added here
 * therefore do not wake until Build returns, so every field set after AddComponent is in place for
 * Awake. Build adds the scene's own objects, then FillPlaceholders gives each still-empty art or
 * sound field a blank object. Wait advances time only in fixed 0.02 s frames.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes in build order, built as the engine's scene files would be, and the frames that run
/// them.
/// </summary>
public static class Scenes {

	/// <summary>
	/// These are in build order, and Application.LoadLevel by index picks from this array. A name
	/// that is not in it gives index -1 to Engine.Load.
	/// </summary>
	public static readonly string[] Names = { "Menu", "caricamentoLevel", "quit", "Manager", "Inventory" };
	/// <summary>
	/// Key times in seconds; both clip lengths end at 2 s.
	/// </summary>
	static readonly float[] T2 = { 0f, 2f };
	static readonly float[] T3 = { 0f, 1f, 2f };

	public static void Load (string name) {
		Engine.levels = Names;
		Engine.build = Build;
		Engine.Load(Array.IndexOf(Names, name));
	}

	/// <summary>Runs frames of 0.02 s for that long, or until the game quits.</summary>
	public static void Wait (float seconds) {
		// 3 s gives 150 frames; 0.005 s rounds to 0 and runs none.
		for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !Engine.quit; i--) Engine.Frame(0.02f);
	}

	static void Build (string name) {
		Console.WriteLine("scene " + name);
		if (name == "Menu") {
			MenuManager menu = Add<MenuManager>("_MenuManager");
			menu.admob = Banner();
			menu.resize = true;
		} else if (name == "caricamentoLevel") {
			GameObject admob = Banner();
			GameObject trampoline = Trampoline();
			ManagerLevel1 level = Add<ManagerLevel1>("_GameManager");
			level.admob = admob;
			level.resize = true;
			// Added after ManagerLevel1 on the same object, so in each frame ManagerLevel1 updates
			// first. nBall, tempoLancio and ManAlto are set before Level1Pool's Awake, which runs
			// only once Build returns.
			Level1Pool pool = level.gameObject.AddComponent<Level1Pool>();
			pool.nBall = 20;
			pool.tempoLancio = 3f;
			pool.ManAlto = Jumper<PollManager>("ManAlto", trampoline, "AltoMan", new Vector3(-2, 10, 0));
		} else if (name == "quit") {
			Add<ManagerExitGame>("_ExitManager");
		} else if (name == "Manager") {
			GameObject trampoline = Trampoline();
			Manager manager = Add<Manager>("_GameManager");
			BallPoll poll = manager.gameObject.AddComponent<BallPoll>();
			poll.ManAlto = manager.ManAlto = Jumper<PollManager>("ManAlto", trampoline, "AltoMan", new Vector3(-2, 10, 0));
			poll.ManMedio = Jumper<PollManagerMedio>("ManMedio", trampoline, "MedioMan", new Vector3(-2.75f, 7, 0));
			poll.ManBasso = Jumper<PollManagerBasso>("ManBasso", trampoline, "BassoMan", new Vector3(-3.5f, 4, 0));
		} else if (name == "Inventory") {
			BuildInventory();
		}
		FillPlaceholders();
	}

	static T Add<T> (string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Banner () {
		return Add<AdmobBanner>("admob").gameObject;
	}

	static GameObject Trampoline () {
		GameObject trampoline = Add<PlayerMove>("Trampoline").gameObject;
		trampoline.transform.position = new Vector3(5, 0, 0);
		return trampoline;
	}

	/// <summary>An inactive jumper prefab: its pool script, ManJump1 and its four 2-second clips.</summary>
	static GameObject Jumper<T> (string name, GameObject trampoline, string fall, Vector3 start) where T : Component, new() {
		GameObject man = new GameObject(name);
		// Inactive, so the prefab itself does not update and Find skips it; clones copy that
		// state.
		man.SetActive(false);
		man.AddComponent<T>();
		man.AddComponent<ManJump1>().Trampoline = trampoline;
		Animation clips = man.AddComponent<Animation>();
		clips.AddClip(fall, T2, start, new Vector3(0, 1, 0));
		// Each jump moves 5 along x in 2 s through a peak at y 5; for example, SecondJump is at
		// (2.5, 5, 0) at 1 s.
		clips.AddClip("SecondJump", T3, new Vector3(0, 1, 0), new Vector3(2.5f, 5, 0), new Vector3(5, 1, 0));
		clips.AddClip("ThirdJump", T3, new Vector3(5, 1, 0), new Vector3(7.5f, 5, 0), new Vector3(10, 1, 0));
		clips.AddClip("Last", T3, new Vector3(10, 1, 0), new Vector3(12.5f, 5, 0), new Vector3(15, 1, 0));
		return man;
	}

	static void BuildInventory () {
		InvDatabase db = Add<InvDatabase>("Database");
		string[] names = { "Iron Helm", "Leather Cap", "Sword", "Axe" };
		for (int id = 0; id < names.Length; id++) {
			GameObject prefab = new GameObject(names[id]);
			// Item prefabs are taken out of the scene, so only their clones, such as Sword(Clone),
			// update or can be found.
			Engine.objects.Remove(prefab);
			// Ids 0 and 1 are helms and 2 and 3 are weapons. Levels run from 1 + id to 10 + id, so
			// the Axe spans 4 to 13.
			db.items.Add(new InvBaseItem { id = id, name = names[id], slot = id < 2 ? InvBaseItem.Slot.Helm : InvBaseItem.Slot.Weapon, minItemLevel = 1 + id, maxItemLevel = 10 + id, prefab = prefab });
		}
		InvEquipment equipment = Add<InvEquipment>("Player");
		// 9 is no item's id, so this entry cannot be resolved.
		equipment.gameObject.AddComponent<EquipItems>().itemIDs = new int[] { 0, 2, 9 };
		Point(equipment, "HelmPoint", InvBaseItem.Slot.Helm, new Vector3(0, 2, 0));
		Point(equipment, "WeaponPoint", InvBaseItem.Slot.Weapon, new Vector3(1, 1, 0));
		Add<EquipRandomItem>("RandomItem").equipment = equipment;
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Helm, InvBaseItem.Slot.Weapon }) {
			UIEquipmentSlot equipmentSlot = Add<UIEquipmentSlot>(slot + "Slot");
			equipmentSlot.equipment = equipment;
			equipmentSlot.slot = slot;
			equipmentSlot.label = equipmentSlot.gameObject.AddComponent<UILabel>();
		}
		UIItemStorage bag = Add<UIItemStorage>("Bag");
		bag.maxItemCount = 4;
		for (int i = 0; i < bag.maxItemCount; i++) {
			UIStorageSlot storageSlot = Add<UIStorageSlot>("BagSlot" + i);
			storageSlot.storage = bag;
			storageSlot.slot = i;
			storageSlot.label = storageSlot.gameObject.AddComponent<UILabel>();
		}
	}

	static void Point (InvEquipment equipment, string name, InvBaseItem.Slot slot, Vector3 local) {
		InvAttachmentPoint point = Add<InvAttachmentPoint>(name);
		point.slot = slot;
		// The parent is set first so that the local offset is taken from Player; HelmPoint
		// therefore ends at (0, 2, 0).
		point.transform.parent = equipment.transform;
		point.transform.localPosition = local;
	}

	/// <summary>
	/// The scene's art and sounds: each public GameObject, Material, UILabel, UISlider, AudioSource
	/// or Camera field left unset gets a blank active object named after the field.
	/// </summary>
	static void FillPlaceholders () {
		Type[] kinds = { typeof(GameObject), typeof(Material), typeof(UILabel), typeof(UISlider), typeof(AudioSource), typeof(Camera) };
		MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");
		// Only root objects are taken, with their children reached through
		// GetComponentsInChildren. The roots are copied first, so blanks created in this loop are
		// neither visited nor added to the list while it is being enumerated.
		foreach (MonoBehaviour script in Engine.objects.Where(o => o.transform.parent == null).ToArray().SelectMany(o => o.transform.GetComponentsInChildren<MonoBehaviour>())) {
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (!kinds.Contains(field.FieldType) || field.GetValue(script) != null) continue;
				if (field.FieldType == typeof(Material)) {
					// Material is not a Component, so it is made directly rather than added to a
					// blank.
					field.SetValue(script, new Material());
					continue;
				}
				GameObject blank = new GameObject(field.Name);
				if (field.Name.StartsWith("scoppio")) blank.AddComponent<ParticleSystem>();
				// A GameObject field takes the blank itself; any other kind takes a new component
				// of the field's type added to the blank.
				field.SetValue(script, field.FieldType == typeof(GameObject) ? blank : addComponent.MakeGenericMethod(field.FieldType).Invoke(blank, null));
			}
		}
	}
}
