// The engine's part for the three scenes of shared/JOBS.md: each builder makes the scene's objects
// in code and sets the fields that the Inspector would set. No scene file is written.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a by-name registry of the current scene's objects. Each builder resets the engine and
/// registry, makes the objects, then adds components whose GameObject fields Add fills from the
/// registry, so an object must be made before any component that refers to it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Screens are built at y 10; State and the tests count a screen as shown once its y is within
	/// 0.01 of 0.
	/// </summary>
	public static readonly string[] Screens = { "pause_screen", "game_over_screen", "game_over_screen_1", "level_complete_screen", "game_complete_screen" };

	/// <summary>
	/// Unlike GameObject.Find, this registry also holds inactive objects; Get of a name not in it
	/// throws KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	// Inspector fields whose object goes by another name in the scene; the others share the field's name.
	static readonly Dictionary<string, string> alias = new Dictionary<string, string> {
		{ "car", "Truck" }, { "cart", "Cart" }, { "parkingPoint", "intermediate" }, { "m_camera", "RCCCamera" }, { "pedal", "Pedal" } };

	/// <summary>An object of the current scene by name, inactive ones too.</summary>
	public static GameObject Get(string name) { return named[name]; }

	/// <summary>
	/// Making a second object under a name already registered replaces the registry entry.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged")
	{
		return named[name] = new GameObject(name) { tag = tag };
	}

	static T Add<T>(string name) where T : Component, new()
	{
		T c = named[name].AddComponent<T>();
		// Each public GameObject field is looked up under its alias, where it has one (car gives
		// Truck), or else under its own name. A field with no match keeps its default, and fields
		// of other types are never touched.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(GameObject) && named.TryGetValue(alias.TryGetValue(f.Name, out string n) ? n : f.Name, out GameObject o))
				f.SetValue(c, o);
		return c;
	}

	/// <summary>
	/// Ends the previous scene's objects, behaviours and timers, then forgets their names.
	/// </summary>
	static void Begin()
	{
		Engine.Clear();
		named.Clear();
	}

	/// <summary>The level is PlayerPrefs' levelConditions, as the level selection leaves it.</summary>
	public static void Playscreen()
	{
		Begin();
		// Application.LoadLevel("playscreen") rebuilds this scene for replay; any other name ends
		// the scene and builds nothing.
		Engine.onLoadLevel = scene => { if (scene == "playscreen") Playscreen(); };
		foreach (string n in ("tk2dCamera Timer timer Truck intermediate point RCCCamera map Gas Brake Right Left fadeImg pause_button"
			+ " cartCamera dummyTruck playerIcon destIcon p_anim arrow arm Prison Prison2 Prison3 Prison4 dCart dCart2 dCart3 dCart4"
			+ " m1Cart m1Cart2 m2Cart m2Cart2 m3Cart m3Cart2 fCart2 fCart3 fCart4 fCart5 fCart6 fCart7 fCart8").Split(' '))
			Make(n);
		// The cart's tag is what an arrival at the point checks, so the truck arriving there
		// counts for nothing.
		Make("Cart", "cart");
		Make("TrafficCar", "TrafficCar");
		foreach (string n in Screens) Make(n).transform.position = new Vector3(0f, 10f, 0f);
		// Hurdles are handed to play as an array, because Add fills only single GameObject fields.
		GameObject[] hurdles = new GameObject[8];
		for (int i = 0; i < 8; i++) hurdles[i] = Make("hurdle" + (i + 1));
		// The fork arm starts at 13.5 in local y, the height Job04 expects after a second
		// forkLifterArm.
		named["arm"].transform.localPosition = new Vector3(0f, 13.5f, 0f);

		// Engine keeps behaviours in a list, so their Start and Update run in the order added
		// here.
		Add<tk2dcam>("tk2dCamera");
		Add<tk2dTextMesh>("Timer");
		Add<play>("timer").levels_hurdles = hurdles;
		Add<Rigidbody>("Truck");
		Add<Collider>("Truck");
		Add<CollisionScript>("Truck");
		Add<Rigidbody>("Cart");
		Add<Collider>("Cart");
		Add<Collider>("intermediate");
		Add<Collider>("point");
		Add<loadUnload>("point");
		Add<Collider>("TrafficCar");
		Add<RCCCarCamera>("RCCCamera");
		Add<KGFMapSystem>("map");
		foreach (string n in new[] { "Gas", "Brake", "Right", "Left", "fadeImg" }) Add<Image>(n);
		// fadeImg starts transparent and inactive, the state Job10 expects once a fade has ended.
		named["fadeImg"].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		named["fadeImg"].SetActive(false);
	}

	public static void Jetski()
	{
		Begin();
		foreach (string n in "Ramp SlowZone 0A CameraX Tile1 Tile2 Tile3 Tile4 Dome Prop Accessory prefs".Split(' ')) Make(n);
		// JETSKI carries the tag JET; Job13 ends its jump by moving it to y 35.
		Make("JETSKI", "JET").transform.position = new Vector3(12f, 0f, 34f);
		named["Dome"].transform.position = new Vector3(0f, -20f, 0f);
		// Setting the parent keeps CameraX's world position, and from then on CameraX's
		// activeInHierarchy also depends on 0A being active.
		named["CameraX"].transform.parent = named["0A"].transform;
		named["CameraX"].SetActive(false);

		Add<Collider>("JETSKI");
		Add<Collider>("Ramp");
		Add<jet_ski_stunt_1>("Ramp");
		Add<Collider>("SlowZone");
		Add<slow_motion>("SlowZone");
		// State prints each tile's isTrigger as trigger or solid.
		for (int i = 1; i < 5; i++) Add<BoxCollider>("Tile" + i);
		Add<RotateScript>("Prop");
		Add<rotateAccesories>("Accessory");
		Add<prefs1>("prefs");
	}

	public static void Bicycle()
	{
		Begin();
		Make("Bike");
		Make("Pedal");
		Make("PedalFoot");
		// Pedal gets no component here, and State prints - for its speed until a LoopRotate_X is
		// on it.
		Add<BikeControl>("Bike");
		Add<bicycle_p_control>("Bike");
		Add<pedal_straight>("PedalFoot");
	}
}
