// The example: does the Unity editor's part for the level tools (edit mode, a box ticked in the
// inspector, one frame), then, in play mode, draws with the line library, drives a line renderer
// and a bounding box as another script would, and prints what each made.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Layer of the ground and slope colliders; it holds the same value as Scenes.GroundLayer in
	/// the race scenes.
	/// </summary>
	const int GroundLayer = 11;

	/// <summary>
	/// A type listed twice, as SpringJoint2D for Floor, gives two components. MakePrefab then marks
	/// the hierarchy as an asset and drops it from the scene list, so frames never run its scripts
	/// and only copies made from it act in the scene.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return Engine.MakePrefab(go);
	}

	static Transform Body(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<Rigidbody2D>();
		return go.transform;
	}

	/// <summary>A bridge's start point, and its end point with a child joint for the last floor.</summary>
	static Transform[] Ends(string name, float y)
	{
		// The end lies 7 units right of the start at the same y, and its SpringJoint2D sits on a
		// child of the end, not on the end itself.
		Transform end = Body(name + "End", new Vector3(7, y, 0));
		new GameObject(name + "EndJoint").AddComponent<SpringJoint2D>().transform.parent = end;
		return new[] { Body(name + "Start", new Vector3(0, y, 0)), end };
	}

	/// <summary>
	/// Lists only the direct children, as enumerating a Transform yields them; the z angle gets one
	/// decimal in the invariant culture, and joints with no connected body add nothing to the line.
	/// </summary>
	static void Print(Transform container)
	{
		Console.WriteLine(container.name + ": " + container.childCount + " made");
		foreach (Transform t in container)
		{
			string joints = string.Concat(t.GetComponents<SpringJoint2D>().Where(j => j.connectedBody != null).Select(j => ", joined to " + j.connectedBody.name));
			Console.WriteLine("  " + t.name + " at " + t.position + ", angle " + t.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture) + joints);
		}
	}

	static void PrintMesh(string what, GameObject line)
	{
		// Only submesh 0's topology is shown, and the extents printed are half the bounds' size.
		Mesh mesh = line.GetComponent<MeshFilter>().sharedMesh;
		Console.WriteLine(what + ": " + mesh.vertexCount + " vertices, " + mesh.GetTopology(0) + ", bounds " + mesh.bounds.center + " " + mesh.bounds.extents);
	}

	public static void Main()
	{
		Engine.Reset();
		// Reset sets isPlaying to true, so edit mode has to be set after it; in edit mode a frame
		// skips FixedUpdate and physics and reaches only scripts marked ExecuteInEditMode.
		Application.isPlaying = false;
		Console.WriteLine("== Edit mode: the level tools ==");
		// Flat ground from x 0 to 10 with its top at y 0, then a slope up to x 16.
		GameObject ground = new GameObject("Ground") { layer = GroundLayer };
		ground.AddComponent<BoxCollider2D>().size = new Vector2(10, 2);
		ground.transform.position = new Vector3(5, -1, 0);
		GameObject slope = new GameObject("Slope") { layer = GroundLayer };
		// The slope sits at the origin, so its local points are world points: the triangle rises
		// from (10, 0) to (16, 3), starting where the flat ground ends.
		slope.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(10, 0), new Vector2(16, 0), new Vector2(16, 3) };

		GameObject floor = Prefab("Floor", typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(SpringJoint2D), typeof(LookAt2D));
		CreateBridge bridge = new GameObject("Bridge").AddComponent<CreateBridge>();
		Transform[] ends = Ends("Bridge", 4);
		// Each bridge sits at the height of its own end points, y 4 here and y 6 below, and 1.5
		// right of its start, the same as distance.
		bridge.transform.position = new Vector3(1.5f, 4, 0);
		bridge.floor = floor;
		bridge.startPoint = ends[0];
		bridge.endPoint = ends[1];
		bridge.container = new GameObject("BridgeFloors").transform;
		bridge.numberPieces = 4;
		bridge.distance = 1.5f;
		CreateBridge1 bridge1 = new GameObject("Bridge1").AddComponent<CreateBridge1>();
		ends = Ends("Bridge1", 6);
		bridge1.transform.position = new Vector3(1.5f, 6, 0);
		bridge1.floor = floor;
		bridge1.startPoint = ends[0];
		bridge1.endPoint = ends[1];
		bridge1.container = new GameObject("Bridge1Floors").transform;
		bridge1.numberPieces = 4;
		bridge1.distance = 1.5f;

		PickupsNumber totals = new GameObject("Pickups").AddComponent<PickupsNumber>();
		GameObject[] pickupPrefabs = { Prefab("Gas", typeof(SpriteRenderer)), Prefab("Coin", typeof(SpriteRenderer)) };
		CreatePickups[] pickups = new CreatePickups[2];
		for (int i = 0; i < 2; i++)
		{
			// One tool hangs over the flat ground at x 2 and one over the slope at x 11, with four
			// and three pieces; only the first gets firstOil.
			pickups[i] = new GameObject(i == 0 ? "FlatPickups" : "SlopePickups").AddComponent<CreatePickups>();
			pickups[i].transform.parent = totals.transform;
			pickups[i].transform.position = new Vector3(i == 0 ? 2 : 11, 5, 0);
			pickups[i].prefabs = pickupPrefabs;
			pickups[i].numberPieces = i == 0 ? 4 : 3;
			pickups[i].firstOil = i == 0;
			pickups[i].regenerate = true;
		}
		PlaceTerrainObjects terrain = new GameObject("Terrain").AddComponent<PlaceTerrainObjects>();
		terrain.transform.position = new Vector3(0, 5, 0);
		terrain.prefabs = new[] { Prefab("Rock", typeof(SpriteRenderer)), Prefab("Bush", typeof(SpriteRenderer)) };
		terrain.displUp = new[] { 0.5f, 1f };
		terrain.endPoint = new GameObject("EndPoint").transform;
		terrain.endPoint.position = new Vector3(14, 0, 0);
		terrain.container = new GameObject("TerrainObjects").transform;
		terrain.distance = 2;

		// Raised together so that the single frame after them acts on every tool at once.
		bridge.regenerate = bridge1.regenerate = totals.recalculate = terrain.regenerate = true;
		Engine.Frame();
		foreach (Transform container in new[] { bridge.container, bridge1.container, pickups[0].transform, pickups[1].transform, terrain.container }) Print(container);
		Console.WriteLine("Pickups totals: " + totals.numberPieces + " pieces, price " + totals.totalPrice + ", " + totals.numberGasTanks + " gas tanks");
		bridge.eraseObjects = true;
		Engine.Frame();
		Print(bridge.container);

		Console.WriteLine("== Play mode: lines, a line renderer and a bounding box ==");
		// A second Reset destroys the edit-mode scene and returns to play mode; the prefabs,
		// already out of the scene list, are left as they are.
		Engine.Reset();
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		PrintMesh("Line", IPLinesPro.Line(Vector3.zero, new Vector3(2, 1, 0), Color.red));
		PrintMesh("Thick segments", IPLinesPro.Line(new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.one }, Color.red, 20, TypeLine.Line));
		GameObject drawnBox = IPLinesPro.Box(new Bounds(Vector3.zero, Vector3.one), Color.green);
		PrintMesh("Box", drawnBox);
		PrintMesh("Circle", IPLinesPro.Circle(12, new Vector2(2, 1), Color.blue));

		IPLineProRenderer renderer = new GameObject("LineRenderer").AddComponent<IPLineProRenderer>();
		// The renderer's mesh is read only after a frame has run, from a child object found by
		// name.
		renderer.SetVertexCount(4);
		for (int i = 0; i < 4; i++) renderer.SetPosition(i, new Vector3(i, i % 2, 0));
		renderer.SetColors(Color.red, Color.blue);
		renderer.SetWidth(0.5f, 0.1f);
		Engine.Frame();
		GameObject rendered = renderer.transform.FindChild("LineProRenderer Line").gameObject;
		PrintMesh("Line renderer", rendered);
		Mesh mesh = rendered.GetComponent<MeshFilter>().sharedMesh;
		Console.WriteLine("  colours " + mesh.colors.First() + " to " + mesh.colors.Last());
		// After trimming to three points and running a frame, strip mode is applied by calling
		// UpdateLine directly, with no frame between, and the child is found by name again.
		renderer.SetVertexCount(3);
		Engine.Frame();
		renderer.isStripLine = true;
		renderer.UpdateLine();
		PrintMesh("Line renderer as a strip", renderer.transform.FindChild("LineProRenderer Line").gameObject);

		GameObject model = new GameObject("Model");
		model.AddComponent<SpriteRenderer>().size = new Vector2(2, 2);
		GameObject part = new GameObject("Part");
		part.AddComponent<SpriteRenderer>();
		part.transform.parent = model.transform;
		part.transform.localPosition = new Vector3(2, 0, 0);
		model.AddComponent<IPBoundingBox>().showData = true;
		// 0.1 s at FrameStep 0.02 gives Round(5) = 5 frames.
		Engine.Run(0.1f);
		// GUI.drawn is cleared before each frame's OnGUI, so this is the first label of the last
		// frame, or null, printed as nothing, if none was drawn.
		Console.WriteLine("Bounding box label: " + GUI.drawn.FirstOrDefault());
		foreach (GameObject box in Engine.SceneObjects().Where(g => g.name == "BoundingBox Mesh" && g != drawnBox)) PrintMesh("Bounding box", box);
	}
}
