/*
 * Checks the IPLinesPro drawing library, the IPLineProRenderer component and IPBoundingBox in play
 * mode. Every test first calls PlayWithCamera, which resets the engine and the library's static
 * state, then sets a main camera and the default additive material. Each line is checked through
 * the mesh on the object it returns: topology, vertex and index counts, and positions. Logged
 * messages are caught with Play.Log. Engine.Frame is stepped wherever a change only shows at the
 * end of a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LineTests
{
	/// <summary>Play mode with a main camera 10 units back, looking along z.</summary>
	static Camera PlayWithCamera()
	{
		Engine.Reset();
		// IPLinesPro keeps its container and lines in statics, which live for one scene as in a
		// fresh player; a new test starts from a fresh library.
		System.Type lines = typeof(IPLinesPro);
		// Both fields are private statics, so reflection is the only way in. The names must match
		// the library's fields exactly, or GetField returns null and the call throws.
		lines.GetField("isInicialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		((System.Collections.IList)lines.GetField("LineObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		// The MainCamera tag is what lets Camera.main find this camera, which the renderer test
		// later relies on.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		IPLinesPro.SetCamera(camera);
		IPLinesPro.SetDefaultMaterial();
		return camera;
	}

	static Mesh MeshOf(GameObject line) { return line.GetComponent<MeshFilter>().sharedMesh; }

	[Fact]
	public void LinesBoxesCirclesAndTheirTopologies()
	{
		PlayWithCamera();
		// A two-point line at the default width becomes a LineStrip, coloured through the shader's
		// _TintColor.
		GameObject strip = IPLinesPro.Line(Vector3.zero, new Vector3(2, 0, 0), Color.red);
		Assert.Equal(MeshTopology.LineStrip, MeshOf(strip).GetTopology(0));
		Assert.Equal("Particles/Additive", strip.renderer.sharedMaterial.shader.name);
		Assert.Equal(Color.red, strip.renderer.sharedMaterial.GetColor("_TintColor"));

		Vector3[] points = { Vector3.zero, Vector3.right, Vector3.right, Vector3.up };
		// Width 1 keeps the segments thin (Lines). Width 20 turns each pair into a quad, so two
		// pairs give 8 vertices.
		Assert.Equal(MeshTopology.Lines, MeshOf(IPLinesPro.Line(points, Color.red, 1, TypeLine.Line)).GetTopology(0));

		Mesh thick = MeshOf(IPLinesPro.Line(points, Color.red, 20, TypeLine.Line));
		Assert.Equal(MeshTopology.Quads, thick.GetTopology(0));
		Assert.Equal(8, thick.vertexCount);
		// Facing the camera: the quad's width lies across the view, in the xy plane.
		Assert.Equal(0.2f, Vector3.Distance(thick.vertices[0], thick.vertices[1]), 3);
		Assert.All(thick.vertices, v => Assert.Equal(0f, v.z, 1));
		Mesh fixedStrip = MeshOf(IPLinesPro.Line(new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 1, 1) }, Color.red, 20, TypeLine.Strip, BehaviorLine.Fixed));
		// Three strip points make two segments, and so also 8 vertices.
		Assert.Equal(8, fixedStrip.vertexCount);

		Bounds box = new Bounds(Vector3.zero, new Vector3(2, 2, 2));
		// As a strip the box has 16 indices; as separate segments it has 12 edges × 2 = 24.
		Assert.Equal(16, MeshOf(IPLinesPro.Box(box, Color.green)).GetIndices(0).Length);
		GameObject segments = IPLinesPro.Box(box, Color.green, 1, TypeLine.Line);
		Assert.Equal(24, MeshOf(segments).GetIndices(0).Length);
		Assert.Equal("BoundingBox Mesh", segments.name);

		Mesh circle = MeshOf(IPLinesPro.Circle(8, new Vector2(1, 1), Color.blue));
		// Eight segments give 9 vertices, the last repeating the first. Radius (1, 1) puts them
		// all at distance 1.
		Assert.Equal(9, circle.vertexCount);
		Assert.All(circle.vertices, v => Assert.Equal(1f, v.magnitude, 3));
		Mesh triangle = MeshOf(IPLinesPro.Circle(3, new Vector2(1, 1), Color.blue, 1, TypeLine.Line));
		// Three segments as separate lines give 3 × 2 = 6 vertices.
		Assert.Equal(6, triangle.vertexCount);
		Assert.All(triangle.vertices, v => Assert.Equal(1f, v.magnitude, 3));
		Vector3[] ellipse = IPLinesPro.GetCirclePoints(4, new Vector2(2, 1));
		// Radius x 2 and radius y 1 land on x and z, so the points lie in the xz plane. They start
		// at (0, 0, 1), and the fifth closes on the first.
		Assert.True(ellipse[0] == new Vector3(0, 0, 1) && ellipse[1] == new Vector3(2, 0, 0) && ellipse[4] == ellipse[0]);
	}

	[Fact]
	public void ThickLinesRefuseOddPointsAndTooManyVertices()
	{
		PlayWithCamera();
		string log = Play.Log(() =>
		{
			// Three points for Line type is odd. 40000 points make 20000 quads of 4 vertices,
			// 80000 in all; 20000 strip points make 19999 segments, 79996 vertices. Both are over
			// 65535, so each of the three calls gives null and logs.
			Assert.Null(IPLinesPro.Line(new Vector3[3], Color.red, 4, TypeLine.Line));
			Assert.Null(IPLinesPro.Line(new Vector3[40000], Color.red, 4, TypeLine.Line));
			Assert.Null(IPLinesPro.Line(new Vector3[20000], Color.red, 4, TypeLine.Strip));
		});
		Assert.Contains("needs an even number of points", log);
		Assert.Contains("More than 65535 vertices", log);
	}

	[Fact]
	public void WireFramePointFrameAndLineControls()
	{
		PlayWithCamera();
		// No camera set, as in a game that leaves it to the library, and the first draw is Fixed.
		IPLinesPro.SetCamera(null);
		GameObject model = new GameObject("Model");
		model.transform.position = new Vector3(3, 0, 0);
		Mesh quad = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, new Vector3(1, 1, 0) } };
		quad.triangles = new[] { 0, 2, 1, 2, 3, 1 };
		model.AddComponent<MeshFilter>().sharedMesh = quad;
		model.AddComponent<MeshRenderer>();

		GameObject wire = IPLinesPro.WireFrame(model.transform, Color.white);
		// Each of the quad's two triangles gives 3 edges: 6 lines of 2 indices = 12.
		Assert.Equal(12, MeshOf(wire).GetIndices(0).Length);
		Assert.Same(model.transform, wire.transform.parent);
		// The wireframe is parented to the model and placed at its position, x 3.
		Assert.Equal(model.transform.position, wire.transform.position);
		Mesh facing = MeshOf(IPLinesPro.Line(new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1) }, Color.white, 20, TypeLine.Line));
		// Without a camera the quad is not turned towards a view, so its points keep z 1, unlike
		// the z 0 seen above.
		Assert.All(facing.vertices, v => Assert.Equal(1f, v.z, 3));

		GameObject cloud = IPLinesPro.PointFrame(model.transform, 1, Color.white);
		Assert.Equal(MeshTopology.Points, MeshOf(cloud).GetTopology(0));
		Assert.Equal(9, MeshOf(cloud).vertexCount);

		GameObject line = IPLinesPro.Line(Vector3.zero, Vector3.one, Color.white);
		IPLinesPro.SetColor(line, Color.blue);
		Assert.Equal(Color.blue, line.renderer.material.GetColor("_TintColor"));
		IPLinesPro.RenderLines(false);
		// RenderLines turns the renderers off but leaves the objects active; ActivateLines then
		// deactivates them.
		Assert.False(line.renderer.enabled);
		IPLinesPro.ActivateLines(false);
		Assert.False(line.activeSelf);
		IPLinesPro.DeleteLine(line);
		// The deleted line is gone only after the frame ends. Assert.False uses Unity's Object
		// truth test, which is false once the object is destroyed.
		Engine.Frame();
		Assert.False(line);

		Material mine = new Material(Shader.Find("Custom/DoubleSided"));
		IPLinesPro.SetMaterial(mine);
		GameObject doubleSided = IPLinesPro.Line(Vector3.zero, Vector3.one, Color.green);
		// With the double-sided material the colour goes to _Back instead of _TintColor.
		Assert.Equal(Color.green, doubleSided.renderer.material.GetColor("_Back"));
		IPLinesPro.SetDefaultMaterial();
		Assert.Equal("Particles/Additive", IPLinesPro.GetMaterial().shader.name);
	}

	/// <summary>
	/// The renderer draws into a child named "LineProRenderer Line"; null means no line was built.
	/// </summary>
	static Transform LineOf(IPLineProRenderer renderer) { return renderer.transform.FindChild("LineProRenderer Line"); }

	[Fact]
	public void LineRendererRedrawsWhatItIsGiven()
	{
		PlayWithCamera();
		IPLineProRenderer renderer = new GameObject("Renderer").AddComponent<IPLineProRenderer>();
		// Four points as separate segments make two quads, 8 vertices. They are coloured red at
		// the start to blue at the end, and the first quad is 0.5 wide from SetWidth.
		renderer.SetVertexCount(4);
		for (int i = 0; i < 4; i++) renderer.SetPosition(i, new Vector3(i, 0, 0));
		renderer.SetColors(Color.red, Color.blue);
		renderer.SetWidth(0.5f, 0.1f);
		Engine.Frame();
		Mesh mesh = MeshOf(LineOf(renderer).gameObject);
		Assert.Equal(8, mesh.vertexCount);
		Assert.Equal(Color.red, mesh.colors[0]);
		Assert.Equal(Color.blue, mesh.colors[7]);
		Assert.Equal(0.5f, Vector3.Distance(mesh.vertices[0], mesh.vertices[1]), 3);
		Engine.Frame();
		// The next frame builds a new mesh and destroys this one, so the old reference compares
		// equal to null.
		Assert.True(mesh == null);

		renderer.SetVertexCount(3);
		// An odd count is refused with a log message, and the previous 8-vertex mesh stays.
		Assert.Contains("needs an even number of points", Play.Log(() => Engine.Frame()));
		Assert.Equal(8, MeshOf(LineOf(renderer).gameObject).vertexCount);
		renderer.isStripLine = true;
		// As a strip the same three points make two segments, again 8 vertices, and UpdateLine
		// builds them at once.
		renderer.UpdateLine();
		mesh = MeshOf(LineOf(renderer).gameObject);
		Assert.Equal(8, mesh.vertexCount);
		Engine.Frame();
		Assert.True(mesh == null);

		renderer.SetRendererEnabled(false);
		Assert.False(LineOf(renderer).GetComponent<Renderer>().enabled);

		// Awake on an object activated later, with an odd count of points; then with no camera.
		GameObject later = new GameObject("Later");
		later.SetActive(false);
		IPLineProRenderer odd = later.AddComponent<IPLineProRenderer>();
		odd.SetVertexCount(3);
		later.SetActive(true);
		// Awake ran on activation with three points, so no line child exists.
		Assert.Null(LineOf(odd));
		Camera.main.gameObject.SetActive(false);
		// With the only camera inactive, Camera.main is null and no line is made.
		Assert.Null(LineOf(new GameObject("NoCamera").AddComponent<IPLineProRenderer>()));
	}

	[Fact]
	public void BoundingBoxesFollowRenderersInViewAndDrawGizmos()
	{
		Camera camera = PlayWithCamera();
		GameObject model = new GameObject("Model");
		Mesh cube = new Mesh { vertices = new[] { -Vector3.one, Vector3.one } };
		cube.RecalculateBounds();
		model.AddComponent<MeshFilter>().sharedMesh = cube;
		model.AddComponent<MeshRenderer>();
		GameObject part = new GameObject("Part");
		part.AddComponent<SpriteRenderer>();
		part.transform.parent = model.transform;
		part.transform.localPosition = new Vector3(2, 0, 0);
		GameObject wheel = new GameObject("Wheel");
		wheel.AddComponent<SpriteRenderer>();
		wheel.transform.parent = part.transform;
		wheel.transform.localPosition = new Vector3(0, 0.3f, 0);
		IPBoundingBox boxes = model.AddComponent<IPBoundingBox>();
		boxes.showData = true;
		Engine.Frame();

		GameObject[] lines = Engine.SceneObjects().Where(g => g.name == "BoundingBox Mesh").ToArray();
		Assert.Equal(4, lines.Length);
		// The first box covers the whole model, from the mesh's -1 to the sprite edge at 2.5, so
		// its centre is 0.75 and its extents 1.75.
		Bounds first = MeshOf(lines[0]).bounds;
		Assert.Equal(new Vector3(0.75f, 0, 0), first.center);
		Assert.Equal(new Vector3(1.75f, 1, 1), first.extents);
		Assert.Equal(new Vector3(1, 1, 1), MeshOf(lines[1]).bounds.extents);
		Assert.Equal(new Vector3(2f, 0, 0), MeshOf(lines[2]).bounds.center);
		Assert.Equal(new Vector3(2f, 0.3f, 0), MeshOf(lines[3]).bounds.center);
		// The GUI text rounds to one decimal: 0.75 to 0.8 and 1.75 to 1.8.
		Assert.Contains(GUI.drawn, l => l.StartsWith("Center: (0.8, 0.0, 0.0), Extents: (1.8, 1.0, 1.0)"));

		model.transform.position = new Vector3(1, 0, 0);
		Engine.Frame();
		// Moving the model to x 1 moves the box centre by the same 1, to 1.75.
		Assert.Equal(1.75f, MeshOf(lines[0]).bounds.center.x, 3);
		model.transform.position = new Vector3(500, 0, 0);
		Engine.Frame();
		// At x 500 the model is out of the camera's view, so the box keeps its last centre.
		Assert.Equal(1.75f, MeshOf(lines[0]).bounds.center.x, 3);
		boxes.drawInGame = false;
		Engine.Frame();
		Assert.All(lines, l => Assert.False(l.renderer.enabled));

		Engine.DrawGizmos(model);
		Assert.Equal(8, Gizmos.drawn.Count(g => g.StartsWith("WireCube")));
		// Gizmos use the current bounds even so. The centre is 500 + 0.75 = 500.75, shown as
		// 500.8, and the size is 2 × 1.75 = 3.5.
		Assert.Contains("WireCube (500.8, 0.0, 0.0) (3.5, 2.0, 2.0) " + Color.red, Gizmos.drawn);
		boxes.DrawShape = IPBoundingBox.Mode.Sphere;
		Engine.DrawGizmos(null);
		Assert.All(Gizmos.drawn, g => Assert.StartsWith("WireSphere", g));
		boxes.DrawShape = IPBoundingBox.Mode.Both;
		Engine.DrawGizmos(null);
		// In Both mode each of the four boxes gives one cube and one sphere.
		Assert.Equal(4, Gizmos.drawn.Count(g => g.StartsWith("WireCube")));
		Assert.Equal(4, Gizmos.drawn.Count(g => g.StartsWith("WireSphere")));
	}
}
