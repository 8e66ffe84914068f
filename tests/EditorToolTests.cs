/*
 * Drives the level-building components in edit mode. Each test resets the engine, clears
 * Application.isPlaying and lays a ground box. It then sets a component's fields and a regenerate
 * or erase flag and runs Engine.Frame. The checks read back the children the tool made: their
 * names, positions and joints, in creation order through Transform's enumerator. Prefab and Body
 * build the inputs: prefabs carry the components the tools copy, and bodies give joints something
 * to connect to.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level tools run in the editor: a box ticked in the inspector is seen by the next frame's Update.</summary>
public class EditorToolTests
{
	/// <summary>
	/// The ground box is centred at (5, -1) and is 10 by 2, so its top is at y 0 across x 0 to 10;
	/// the pickup test counts on that span.
	/// </summary>
	static void EditMode()
	{
		Engine.Reset();
		Application.isPlaying = false;
		BoxCollider2D ground = new GameObject("Ground").AddComponent<BoxCollider2D>();
		ground.gameObject.layer = Scenes.GroundLayer;
		ground.transform.position = new Vector3(5, -1, 0);
		ground.size = new Vector2(10, 2);
	}

	/// <summary>
	/// Components are added before MakePrefab so that every copy a tool makes carries them.
	/// </summary>
	static GameObject Prefab(string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (System.Type t in components) go.AddComponent(t);
		return Engine.MakePrefab(go);
	}

	static Rigidbody2D Body(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<Rigidbody2D>();
	}

	[Fact]
	public void CreateBridgeJoinsEachFloorToTheOneBefore()
	{
		EditMode();
		CreateBridge bridge = new GameObject("Bridge").AddComponent<CreateBridge>();
		bridge.floor = Prefab("Floor", typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(SpriteRenderer), typeof(LookAt2D));
		bridge.startPoint = Body("Start", Vector3.zero).transform;
		bridge.endPoint = new GameObject("End").transform;
		// The end's joint sits on a child of endPoint, which is why the check below finds it with
		// GetComponentInChildren.
		Body("EndJoint", Vector3.zero).gameObject.AddComponent<SpringJoint2D>().transform.parent = bridge.endPoint;
		bridge.container = new GameObject("Container").transform;
		// Four pieces spaced 1.5 from the start at x 0 put Floor3 at 3 × 1.5 = 4.5, the value
		// checked below.
		bridge.numberPieces = 4;
		bridge.distance = 1.5f;
		bridge.jointDistance = 0.7f;
		bridge.regenerate = true;
		Engine.Frame();

		Transform[] floors = bridge.container.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "Floor0", "Floor1", "Floor2", "Floor3" }, floors.Select(f => f.name));
		Assert.Equal(4.5f, floors[3].position.x, 3);
		// Floor0 hangs on the start body and each later floor on the one before, with the distance
		// taken from jointDistance.
		Assert.Same(bridge.startPoint.rigidbody2D, floors[0].GetComponent<SpringJoint2D>().connectedBody);
		Assert.Same(floors[1].rigidbody2D, floors[2].GetComponent<SpringJoint2D>().connectedBody);
		Assert.Equal(0.7f, floors[2].GetComponent<SpringJoint2D>().distance);
		Assert.Same(floors[0], floors[1].GetComponent<LookAt2D>().target);
		Assert.Same(floors[3].rigidbody2D, bridge.endPoint.GetComponentInChildren<SpringJoint2D>().connectedBody);

		// Erasing also waits for the next frame, after which the container is empty.
		bridge.eraseObjects = true;
		Engine.Frame();
		Assert.Equal(0, bridge.container.childCount);
	}

	[Fact]
	public void CreateBridge1AlsoJoinsEachFloorForward()
	{
		EditMode();
		CreateBridge1 bridge = new GameObject("Bridge").AddComponent<CreateBridge1>();
		GameObject floor = new GameObject("Floor");
		floor.AddComponent<Rigidbody2D>();
		floor.AddComponent<SpringJoint2D>();
		// The second SpringJoint2D is the forward joint: Floor0's points at Floor1, and the last
		// floor's points at the end body while its first still points back.
		floor.AddComponent<SpringJoint2D>();
		floor.AddComponent<LookAt2D>();
		bridge.floor = Engine.MakePrefab(floor);
		bridge.startPoint = Body("Start", Vector3.zero).transform;
		bridge.endPoint = Body("End", new Vector3(4, 0, 0)).transform;
		bridge.endPoint.gameObject.AddComponent<SpringJoint2D>();
		bridge.container = new GameObject("Container").transform;
		bridge.numberPieces = 3;
		bridge.regenerate = true;
		Engine.Frame();

		Transform[] floors = bridge.container.Cast<Transform>().ToArray();
		Assert.Same(floors[1].rigidbody2D, floors[0].GetComponents<SpringJoint2D>()[1].connectedBody);
		Assert.Same(floors[1].rigidbody2D, floors[2].GetComponents<SpringJoint2D>()[0].connectedBody);
		Assert.Same(bridge.endPoint.rigidbody2D, floors[2].GetComponents<SpringJoint2D>()[1].connectedBody);
	}

	[Fact]
	public void CreatePickupsDropsOnGroundAndSkipsSlotsWithoutGround()
	{
		EditMode();
		CreatePickups pickups = new GameObject("Pickups").AddComponent<CreatePickups>();
		pickups.transform.position = new Vector3(7, 3, 0);
		pickups.prefabs = new[] { Prefab("Gas", typeof(SpriteRenderer)), Prefab("Coin", typeof(SpriteRenderer)) };
		pickups.numberPieces = 5;
		pickups.distance = 1;
		// Five slots from x 7 at spacing 1 cover 7 to 11. The ground ends at x 10, so slot 11
		// finds nothing and only four pickups are made. The first is Gas because of firstOil.
		pickups.firstOil = true;
		// A slope rising one in two from x 12, and one pickup over it.
		PolygonCollider2D slope = new GameObject("Slope").AddComponent<PolygonCollider2D>();
		slope.gameObject.layer = Scenes.GroundLayer;
		slope.points = new[] { new Vector2(12, 0), new Vector2(16, 0), new Vector2(16, 2) };
		CreatePickups onSlope = new GameObject("SlopePickups").AddComponent<CreatePickups>();
		onSlope.transform.position = new Vector3(14, 3, 0);
		onSlope.prefabs = pickups.prefabs;
		onSlope.numberPieces = 1;
		// This frame passes with the flags still clear; the building happens in the next one.
		Engine.Frame();
		pickups.regenerate = onSlope.regenerate = true;
		Engine.Frame();

		Transform[] made = pickups.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "Gas(Clone)", "Coin(Clone)", "Coin(Clone)", "Coin(Clone)" }, made.Select(m => m.name));
		Assert.Equal(new[] { 7f, 8f, 9f, 10f }, made.Select(m => m.position.x));
		// Each pickup rests 0.5 above the ground top at y 0.
		Assert.All(made, m => Assert.Equal(0.5f, m.position.y, 3));
		Transform onSurface = onSlope.transform.Cast<Transform>().Single();
		// At x 14 the slope surface is at y 1, so the pickup sits at 1.5. It is turned to the
		// slope: atan(1/2) is 26.57 degrees.
		Assert.Equal(1.5f, onSurface.position.y, 3);
		Assert.Equal(26.57f, onSurface.eulerAngles.z, 1);

		pickups.eraseObjects = true;
		Engine.Frame();
		Assert.Equal(0, pickups.transform.childCount);
	}

	[Fact]
	public void PlaceTerrainObjectsFillsUpToEndPointAndSwitchesOffInPlay()
	{
		EditMode();
		PlaceTerrainObjects place = new GameObject("Terrain").AddComponent<PlaceTerrainObjects>();
		place.transform.position = new Vector3(2, 3, 0);
		place.prefabs = new[] { Prefab("Rock", typeof(SpriteRenderer)) };
		place.displUp = new[] { 1f };
		place.endPoint = new GameObject("End").transform;
		// Objects are placed from the tool at x 2 towards the end at x 7.5. With probability 1
		// every slot is filled, giving five, each scaled by scaleMultiplier 2.
		place.endPoint.position = new Vector3(7.5f, 0, 0);
		place.container = new GameObject("Container").transform;
		place.probability = 1;
		place.radiusMin = place.radiusMax = 1;
		place.scaleMultiplier = 2;
		place.regenerate = true;
		Engine.Frame();

		Transform[] made = place.container.Cast<Transform>().ToArray();
		Assert.Equal(5, made.Length);
		Assert.All(made, m => Assert.Equal(2f, m.localScale.x));
		Assert.All(made, m => Assert.InRange(m.position.x, 1f, 8f));

		// Once play starts, the next frame switches the tool's object off.
		Application.isPlaying = true;
		Engine.Frame();
		Assert.False(place.gameObject.activeSelf);
	}

	[Fact]
	public void PickupsNumberTotalsItsCreatePickups()
	{
		EditMode();
		PickupsNumber total = new GameObject("Level").AddComponent<PickupsNumber>();
		CreatePickups first = new GameObject("A").AddComponent<CreatePickups>();
		first.transform.parent = total.transform;
		first.numberPieces = 4;
		first.firstOil = true;
		CreatePickups second = new GameObject("B").AddComponent<CreatePickups>();
		second.transform.parent = total.transform;
		second.numberPieces = 6;
		// The totals add up the children: 4 + 6 = 10 pieces, and one gas tank from the child with
		// firstOil set.
		total.recalculate = true;
		Engine.Frame();
		Assert.Equal(new[] { 10, 50, 1 }, new[] { total.numberPieces, total.totalPrice, total.numberGasTanks });

		// eraseValues zeroes all three totals on the next frame.
		total.eraseValues = true;
		Engine.Frame();
		Assert.Equal(new[] { 0, 0, 0 }, new[] { total.numberPieces, total.totalPrice, total.numberGasTanks });
	}
}
