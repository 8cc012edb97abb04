// The scenes that the engine would load from its scene files, built in code from placeholder objects
// with the names, tags, layers and inspector values that the scripts need. Art and sound are blank
// placeholders named after their slots.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		// Levels 2 to 5 all share one builder, so those levels are identical here. Engine.Load
		// runs a builder and then wakes every new component.
		Engine.scenes[0] = Menu;
		Engine.scenes[1] = Sandbox;
		for (int level = 2; level <= 5; level++) Engine.scenes[level] = Level;
	}

	static void Menu ()
	{
		// The menu camera also carries the click sound and the MainMenu script.
		GameObject cam = Camera("MainCamera", new Vector3(0, 1, -10));
		Add<AudioSource>(cam).clip = Clip("buttonClick");
		// Placeholders runs after the component is created, so its field initializers have run and
		// only fields still null are filled.
		Placeholders(Add<MainMenu>(cam));
		Add<theOracle>(Make("theOracle", Vector3.zero));
		Add<KongregateAPI>(Make("KongregateAPI", Vector3.zero));
	}

	// One lander level: four pads, the lander with its four jointed thruster corners, the HUD panels.
	static void Level ()
	{
		Ground();
		// Each pad is a 6 by 6 box with a collider, tagged "Landing Pad". The pads sit at x,z of
		// (0,12), (12,12), (12,0) and (24,0).
		GameObject[] pads = { Pad("Pad1", 0, 12), Pad("Pad2", 12, 12), Pad("Pad3", 12, 0), Pad("PadFinal", 24, 0) };
		Camera main = Camera("MainCamera", new Vector3(0, 6, -12)).GetComponent<Camera>();

		GameObject lander = Make("Lander", new Vector3(0, 0.7f, 0));
		Add<Rigidbody>(lander);
		Add<BoxCollider>(lander).size = new Vector3(2, 0.6f, 2);
		LanderMain lm = Add<LanderMain>(lander);
		Placeholders(lm);
		// Placeholders fills single textures only, not arrays, so the 22 fuel frames, hudDir0 to
		// hudDir21, are built here.
		lm.hudFuelPics = Enumerable.Range(0, 22).Select(i => Texture("hudDir" + i)).ToArray();
		lm.messageTips = new[] { "Tip: hold All to climb", "Tip: land all four feet on a pad", "Tip: the LED points to the next pad" };
		lm.randomMessageDelay = 10;
		lm.textEraseDelay = 4;
		// Every reference is set before the scene's Awaken runs, so LanderMain's Awake and Start
		// already see the camera and pads.
		lm.camMain = main;
		lm.pad1 = pads[0]; lm.pad2 = pads[1]; lm.pad3 = pads[2]; lm.padFinal = pads[3];

		string[] corners = { "BL", "BR", "FL", "FR" };
		Type[] scripts = { typeof(BackLeftThruster), typeof(BackRightThruster), typeof(FrontLeftThruster), typeof(FrontRightThruster) };
		// The corner offset comes from the index: an even i is left (x -1), and i below 2 is back
		// (z -1). So 0 is BL, 1 is BR, 2 is FL and 3 is FR, in the same order as the scripts
		// array.
		for (int i = 0; i < 4; i++)
		{
			GameObject corner = Jointed(corners[i], lander, new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? -1 : 1), 100);
			Add<BoxCollider>(corner).size = new Vector3(0.4f, 0.4f, 0.4f);
			Add<AudioSource>(corner).clip = Clip("thrust");
			Component thruster = corner.AddComponent(scripts[i]);
			// The four thruster classes are separate types, so their shared fields are set by name
			// through reflection. A field name missing from a class makes GetField return null,
			// and the call then throws.
			Set(thruster, "thrustPower", 295f);
			Set(thruster, "thrusterParticles", Add<ParticleEmitter>(corner));
			// Each corner gets its own Tank and TankBoom prefabs, made anew on every pass.
			Set(thruster, "explodeTankPre", Prefab("Tank", typeof(Rigidbody), typeof(BoxCollider)));
			GameObject boom = Prefab("TankBoom", typeof(AudioSource), typeof(BoomTank));
			boom.GetComponent<AudioSource>().clip = Clip("boom");
			Set(thruster, "explodeTankBoom", boom);
		}
		GameObject antenna = Jointed("Antenna", lander, new Vector3(0, 0.6f, 0), 100);
		Add<BoxCollider>(antenna).enabled = false;
		Add<colliderOnDetach>(antenna);

		// The panel script is added first and its GUITexture second. Awake waits until the whole
		// scene is built, so the script still finds the texture then.
		Add<BottomLeftPanel>(Make("BottomLeftPanel", Vector3.zero)).gameObject.AddComponent(typeof(GUITexture));
		Add<BottomLeftIcon>(Make("BottomLeftIcon", Vector3.zero)).gameObject.AddComponent(typeof(GUITexture));
	}

	// The sandbox for the jetpack and the camera scripts; the rest is added by a script, as a designer would.
	static void Sandbox ()
	{
		Ground();
		GameObject man = Make("Spaceman", new Vector3(0, 1, 0));
		Add<Rigidbody>(man);
		Add<BoxCollider>(man).size = new Vector3(1, 2, 1);
		ThrusterController jetpack = Add<ThrusterController>(man);
		jetpack.thrustPower = 200; jetpack.thrustStable = 50; jetpack.thrustTurn = 20; jetpack.thrustForward = 100;
		// Every public GameObject field of ThrusterController gets a part. The last two letters of
		// the field name give the corner: L means x -0.5, B means z -0.5. A field starting with
		// "particle" becomes a loose child carrying a ParticleSystem. Any other field becomes a
		// jointed part that never breaks.
		foreach (FieldInfo f in typeof(ThrusterController).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			string corner = f.Name.Substring(f.Name.Length - 2);
			Vector3 at = new Vector3(corner.EndsWith("L") ? -0.5f : 0.5f, 0, corner.StartsWith("B") ? -0.5f : 0.5f);
			GameObject part = f.Name.StartsWith("particle") ? Make(f.Name, man.transform.position) : Jointed(f.Name, man, at, Mathf.Infinity);
			// Jointed parts are already children, so this only matters for the particle objects.
			// The parent setter keeps the world position.
			part.transform.parent = man.transform;
			if (f.Name.StartsWith("particle")) Add<ParticleSystem>(part);
			// The forward thrusters push along their up: the back pair forward, the front pair back.
			if (f.Name.StartsWith("thrusterForward")) part.transform.localEulerAngles = new Vector3(corner.StartsWith("B") ? 90 : -90, 0, 0);
			f.SetValue(jetpack, part);
		}

		GameObject cam = Camera("MainCamera", new Vector3(0, 4.5f, -5));
		GameObject second = Camera("Camera2", new Vector3(10, 10, -10));
		// The second camera starts disabled, so Step sends it no calls until a script enables it.
		second.GetComponent<Camera>().enabled = false;
		ThirdPersonCamera follow = Add<ThirdPersonCamera>(cam);
		follow.target = man.transform;
		follow.camMain = cam.GetComponent<Camera>();
		follow.SecondaryCamera = second.GetComponent<Camera>();
		Add<GlobalFog>(cam);

		// MasterCamera builds its rig children in its Awake. player is set before that, since
		// waking waits until the scene is built.
		Add<MasterCamera>(Make("MasterCameraRig", man.transform.position)).player = man;
		GameObject wall = Box("Wall", new Vector3(0, 1, -2.5f), new Vector3(4, 3, 0.5f));
		Add<MeshRenderer>(wall);
		GameObject crate = Box("Crate", new Vector3(0, 1, -4), new Vector3(1, 1, 1));
		Add<MeshRenderer>(Make("CrateMesh", crate.transform.position)).transform.parent = crate.transform;
		// The wall and the crate share layer 8. The crate's renderer sits on a child object, while
		// its collider is on the crate itself.
		wall.layer = crate.layer = 8;
		Make("Player2", new Vector3(4, 1, -2.5f));

		// The rock is far from the spaceman, at x 20. Its heavy mass, lack of gravity and trigger
		// collider keep it as a fixed impact target.
		GameObject rock = Make("Rock", new Vector3(20, 1, 0));
		Rigidbody rockBody = Add<Rigidbody>(rock);
		rockBody.mass = 20000;
		rockBody.useGravity = false;
		Add<BoxCollider>(rock).isTrigger = true;
		Add<AudioSource>(rock).clip = Clip("impact");
		ExplodeOnImpact impact = Add<ExplodeOnImpact>(rock);
		impact.explodePrefab = Prefab("MediumBoom");
		impact.explodePrefab2 = Prefab("BigBoom");
		Add<ImpulseKick>(rock);
		Box("Cliff", new Vector3(20, 5, -12), new Vector3(10, 20, 4));
	}

	/// <summary>
	/// AddComponent may first add any types the component requires, then returns the new component
	/// cast to T.
	/// </summary>
	static T Add<T> (GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	static void Set (Component c, string field, object value) { c.GetType().GetField(field).SetValue(c, value); }
	static Texture2D Texture (string name) { return new Texture2D { name = name }; }
	/// <summary>
	/// Clips get a length of 1 second rather than zero.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip { name = name, length = 1 }; }

	static GameObject Make (string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	static GameObject Camera (string name, Vector3 position)
	{
		GameObject go = Make(name, position);
		// Only the name MainCamera gives the MainCamera tag; any other camera stays Untagged.
		go.tag = name == "MainCamera" ? "MainCamera" : "Untagged";
		Add<Camera>(go);
		return go;
	}

	static GameObject Box (string name, Vector3 position, Vector3 size)
	{
		GameObject go = Make(name, position);
		Add<BoxCollider>(go).size = size;
		return go;
	}

	static GameObject Pad (string name, float x, float z)
	{
		// The box is centred at y 0.25 with height 0.5, so the pad top is at y 0.5.
		GameObject pad = Box(name, new Vector3(x, 0.25f, z), new Vector3(6, 0.5f, 6));
		pad.tag = "Landing Pad";
		return pad;
	}

	static void Ground ()
	{
		// The ground is centred at y -5 with height 10, so its top is at y 0.
		GameObject ground = Box("Ground", new Vector3(0, -5, 0), new Vector3(400, 10, 400));
		Add<Terrain>(ground);
	}

	// A part with its own body, held to the parent's body by a fixed joint.
	static GameObject Jointed (string name, GameObject parent, Vector3 local, float breakForce)
	{
		// The offset is added in world axes and is not turned by the parent. The parent must
		// already have its Rigidbody, or connectedBody is left null; the lander and the spaceman
		// both get theirs before any parts.
		GameObject part = Make(name, parent.transform.position + local);
		part.transform.parent = parent.transform;
		Add<Rigidbody>(part).mass = 0.1f;
		FixedJoint joint = Add<FixedJoint>(part);
		joint.connectedBody = parent.GetComponent<Rigidbody>();
		joint.breakForce = breakForce;
		return part;
	}

	static GameObject Prefab (string name, params Type[] components)
	{
		// Engine.Prefab takes the object out of the scene list before its components are added.
		// Awaken only looks at scene objects, so these components are only woken in clones.
		GameObject go = Engine.Prefab(new GameObject(name));
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// Every empty texture, skin and sound slot gets a blank placeholder named after the slot.
	static void Placeholders (Component c)
	{
		// Only public instance fields that are still null are filled. A field of type AudioClip[]
		// gets a one-clip array, and other array types are left null.
		foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
		{
			if (f.FieldType == typeof(Texture2D)) f.SetValue(c, Texture(f.Name));
			if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = f.Name });
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(c, new[] { Clip(f.Name) });
		}
	}
}
