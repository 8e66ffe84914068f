/*
 * Draws a line as a camera-facing quad mesh on a hidden child GameObject, and rebuilds that mesh
 * from Positions on each Update that passes its checks and on each UpdateLine call. By default the
 * points are read in pairs, each pair being a separate segment; with isStripLine every
 * neighbouring pair of points forms a connected path. DrawLine and DrawStripLine create the child
 * on first use and reuse it afterwards. Each time, they get four corners per segment from
 * MakeQuad, weld corners where segments meet, and fill UVs, vertex colors and quad indices. The
 * setters only store values, so their changes appear at the next redraw.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Awake, Update and OnDestroy run in the editor too, which is why the code
/// checks for play time at several points.
/// </summary>
[System.Serializable, RequireComponent(typeof(GameObject)), AddComponentMenu("Effects/LinePro Renderer"), ExecuteInEditMode]
public class IPLineProRenderer : MonoBehaviour {

	public Material material;
	public bool castShadows = true;
	public bool receiveShadows = true;
	/// <summary>
	/// When false, Positions must hold an even count (0-1, 2-3, ...); when true, n points give n-1
	/// joined segments.
	/// </summary>
	public bool isStripLine = false;
	/// <summary>
	/// When true, points are world positions and the child is placed at Positions[0]; when false,
	/// points are local to this transform and converted with TransformPoint before MakeQuad.
	/// </summary>
	public bool useWorldSpace = true;
	
	[SerializeField]
	private Color startColor = Color.white;
	[SerializeField]
	private Color endColor = Color.white;
	[SerializeField]
	private float startWidth = 1.0f;
	[SerializeField]
	private float endWidth = 1.0f;

	[SerializeField]
	private Vector3[] Positions = new Vector3[2] {Vector3.zero, new Vector3(0, 0, 1)};

	[SerializeField]
	private Camera MyCamera;

	/// <summary>
	/// Outside play mode, Update draws only while this is false, and it sets the flag back to true
	/// after each redraw.
	/// </summary>
	[SerializeField]
	private bool isSceneClean = true;
	/// <summary>
	/// Set in Awake at play time; it picks Destroy or DestroyImmediate, and instance or shared mesh
	/// and material.
	/// </summary>
	[SerializeField]
	private bool IsEditorPlaying = false;

	/// <summary>
	/// The generated child is serialized, so a leftover one is found in Awake and destroyed before
	/// the line is rebuilt.
	/// </summary>
	[SerializeField]
	private GameObject myLine;

	bool isStripLineAnt = false;
	bool showDebug = false;

	/// <summary>
	/// Colors are blended per vertex by index at the next redraw, so the first vertex gets start
	/// and the last gets end.
	/// </summary>
	public void SetColors(Color start, Color end) {

		startColor = start;
		endColor = end;

	}

	public void SetWidth(float start, float end) {

		startWidth = start;
		endWidth = end;

	}

	/// <summary>
	/// Keeps the first min(old, count) points and leaves new slots at Vector3.zero; for example,
	/// growing [a, b] to 4 gives [a, b, 0, 0].
	/// </summary>
	public void SetVertexCount(int count) {

		ArrayList positionsAux = new ArrayList();
		
		foreach (Vector3 v in Positions) {
			positionsAux.Add(v);
		}

		Positions = new Vector3[count];
		for(int i = 0; i < count; i++) {
			if (i < positionsAux.Count) {
				Positions[i] = (Vector3) positionsAux[i];
			}
		}

		positionsAux.Clear();

	}

	/// <summary>
	/// The index must be below the current length set by SetVertexCount, or the array access
	/// throws.
	/// </summary>
	public void SetPosition(int index, Vector3 position) {

		Positions[index] = position;

	}

	void Awake() {
		
		isStripLineAnt = isStripLine;
		
		if (showDebug) {
			Debug.Log("Awake.");
		}

		// Falls back to a material named LineMaterial in a Resources folder; if none is found,
		// material stays null and Update and UpdateLine return before drawing.
		if (material == null) {
			material = (Material) Resources.Load("LineMaterial", typeof(Material)) as Material;
		}

		// Quads are turned toward this camera; with no main camera, Awake, Update and UpdateLine
		// return before drawing.
		MyCamera = Camera.main;
	
		if (Application.isPlaying) {
			IsEditorPlaying = true;
		}

		// Destroy at play time takes effect only at the end of the frame, so the null check below
		// still sees the old object; once it is gone, Update builds a new child. DestroyImmediate
		// in the editor clears it at once, so Awake rebuilds here.
		if (myLine != null) {
			if (IsEditorPlaying) {
				if (showDebug) {
					Debug.Log("OnDestroy : Destroy My Line.");
				}
				Destroy(myLine);
			}
			else {
				if (showDebug) {
					Debug.Log("OnDestroy : DestroyImmediate My Line.");
				}
				DestroyImmediate(myLine);
			}
			isStripLineAnt = isStripLine;
		}

		// As in Update, nothing is drawn without a camera, nor as separate lines from an odd
		// number of points.
		if (MyCamera == null || ((Positions.Length % 2) != 0 && !isStripLine)) {
			return;
		}

		if (myLine == null) {
			if (showDebug) {
				Debug.Log("Awake : Create my line for first time");
			}

			if (isStripLine) {
				myLine = DrawStripLine(Positions, startColor, endColor, startWidth, null);
			}
			else {
				myLine = DrawLine(Positions, startColor, endColor, startWidth, null);
			}
		}

        // The child copies this object's layer, so camera culling masks treat the line like its
        // owner.
        if (myLine.layer != gameObject.layer)
        {
            if (showDebug)
            {
                Debug.Log("Changing the layer to :" + gameObject.layer);
            }

            myLine.layer = gameObject.layer;
        }

		if (myLine.renderer.castShadows != castShadows) {
				myLine.renderer.castShadows = castShadows;
		}
		
		if (myLine.renderer.receiveShadows != receiveShadows) {
				myLine.renderer.receiveShadows = receiveShadows;
		}

	}
	
	/// <summary>
	/// Redraws the whole mesh on every pass that reaches the draw step, in the mode isStripLine
	/// selects, then syncs the layer and shadow settings.
	/// </summary>
	void Update() {

		// Runs before every early return, so the child follows Positions[0] even on frames that do
		// not redraw.
		if (useWorldSpace && myLine != null) {
			myLine.transform.position = Positions[0];
		}

		if (!enabled) {
			return;
		}
		
		if (material == null) {
			return;
		}

		// In the editor, a redraw needs isSceneClean to be false; at play time this check is
		// skipped.
		if (IsEditorPlaying == false) {
			if (isSceneClean == true) {
				return;
			}
		}

		if ((Positions.Length % 2) != 0) {
			if (!isStripLine){
				Debug.LogWarning("LinesPro Renderer needs an even number of points or will not draw anything.");
				return;
			}
		}
		
	    if (MyCamera == null) {
			return;
		}
		
		if (myLine == null) {
			if (showDebug) {
				Debug.Log("Update : Create my line again for first time");
			}

			if (isStripLine) {
				myLine = DrawStripLine(Positions, startColor, endColor, startWidth, null);
			}
			else {
				myLine = DrawLine(Positions, startColor, endColor, startWidth, null);
			}
	    }
		else {
			if (isStripLine) {
				myLine = DrawStripLine(Positions, startColor, endColor, startWidth, myLine);
			}
			else {
				myLine = DrawLine(Positions, startColor, endColor, startWidth, myLine);
			}	

			if (showDebug) {
				Debug.Log("Updating the LinePro Renderer's line.");
			}
		}
		
        if (myLine.layer != gameObject.layer)
        {
            if (showDebug)
            {
                Debug.Log("Changing the layer to :" + gameObject.layer);
            }

            myLine.layer = gameObject.layer;
        }

		if (myLine.renderer.castShadows != castShadows) {
				myLine.renderer.castShadows = castShadows;
		}
		
		if (myLine.renderer.receiveShadows != receiveShadows) {
				myLine.renderer.receiveShadows = receiveShadows;
		}

		isSceneClean = true;
		
	}

	/// <summary>
	/// Same steps as Update but without the isSceneClean gate, so a caller can force a redraw in
	/// the editor; it also leaves the flag unchanged.
	/// </summary>
	public void UpdateLine() {
		
		if (myLine == null) {
			Debug.Log("Line is NULL.");
		}
		
		if (useWorldSpace && myLine != null) {
			myLine.transform.position = Positions[0];
		}

		if (!enabled) {
			return;
		}
		
		if (material == null) {
			return;
		}

		if ((Positions.Length % 2) != 0) {
			if (!isStripLine){
				Debug.LogWarning("LinesPro Renderer needs an even number of points or will not draw anything.");
				return;
			}
		}
		
	    if (MyCamera == null) {
			return;
		}
		
		
		if (myLine == null) {
			if (isStripLine) {
				myLine = DrawStripLine(Positions, startColor, endColor, startWidth, null);
			}
			else {
				myLine = DrawLine(Positions, startColor, endColor, startWidth, null);
			}
	    }
		else {
			if (isStripLine) {
				myLine = DrawStripLine(Positions, startColor, endColor, startWidth, myLine);
			}
			else {
				myLine = DrawLine(Positions, startColor, endColor, startWidth, myLine);
			}	

			if (showDebug) {
				Debug.Log("Updating the LinePro Renderer's line.");
			}
		}
		
        if (myLine.layer != gameObject.layer)
        {
            if (showDebug)
            {
                Debug.Log("Changing the layer to :" + gameObject.layer);
            }

            myLine.layer = gameObject.layer;
        }

		if (myLine.renderer.castShadows != castShadows) {
				myLine.renderer.castShadows = castShadows;
		}
		
		if (myLine.renderer.receiveShadows != receiveShadows) {
				myLine.renderer.receiveShadows = receiveShadows;
		}
		
	}

	Vector3[] MakeQuadBasic(GameObject LineObj, Vector3 start, Vector3 end, float thickness) {
		Vector3[] quads = new Vector3[4];

		Vector3 normal = Vector3.Cross(MyCamera.transform.forward, end - start);
		normal.Normalize();

		quads[0] = LineObj.transform.InverseTransformPoint(start + normal * thickness);
		quads[1] = LineObj.transform.InverseTransformPoint(end + normal * thickness);
		quads[2] = LineObj.transform.InverseTransformPoint(end + normal * -thickness);
		quads[3] = LineObj.transform.InverseTransformPoint(start + normal * -thickness);

		return quads;
	}

	Vector3[] MakeQuadTry1(GameObject LineObj, Vector3 start, Vector3 end, float thickness) {

		Vector3[] quads = new Vector3[4];

		Vector3 normal = MyCamera.transform.position - (end - start);
		normal.Normalize();

		Vector3 altCamera = MyCamera.transform.forward;
		if ((normal.x > 0) && (altCamera.x > 0)) {
			altCamera.x = -altCamera.x;
		}
		else if ((normal.x < 0) && (altCamera.x < 0)) {
			altCamera.x = -altCamera.x;
		}

		Vector3 cross = Vector3.Cross(altCamera, end - start);
		cross.Normalize();

		quads[0] = LineObj.transform.InverseTransformPoint(start + cross * thickness);
		quads[1] = LineObj.transform.InverseTransformPoint(end + cross * thickness);
		quads[2] = LineObj.transform.InverseTransformPoint(end + cross * -thickness);
		quads[3] = LineObj.transform.InverseTransformPoint(start + cross * -thickness);

		return quads;
	}

	/// <summary>
	/// The side vector is perpendicular to both the segment and the ray from the segment start to
	/// the camera, so the quad faces the camera. If the segment points straight at the camera, the
	/// cross product is zero and the quad has no width.
	/// </summary>
	Vector3[] MakeQuad(GameObject LineObj, Vector3 start, Vector3 end, float thickness) {

		Vector3[] quads = new Vector3[4];

		Vector3 normal = MyCamera.transform.position - start;
		normal.Normalize();

		Vector3 cross = Vector3.Cross(normal, end - start);
		cross.Normalize();

		// Corners are returned as start+, end+, end-, start- and converted into the child's local
		// space, matching the mesh, which is in that space.
		quads[0] = LineObj.transform.InverseTransformPoint(start + cross * thickness);
		quads[1] = LineObj.transform.InverseTransformPoint(end + cross * thickness);
		quads[2] = LineObj.transform.InverseTransformPoint(end + cross * -thickness);
		quads[3] = LineObj.transform.InverseTransformPoint(start + cross * -thickness);

		return quads;
	}

	/// <summary>
	/// Moves A toward B by the absolute distance x, not by a fraction; with x equal to half of the
	/// A-B distance the result is the midpoint, and if A equals B the direction is zero and A is
	/// returned.
	/// </summary>
	Vector3 LerpByDistance(Vector3 A, Vector3 B, float x) {
		Vector3 P = x * Vector3.Normalize(B - A) + A;
		return P;
	}
	
	/// <summary>
	/// Builds one quad per point pair; LineObj is reused when given, and otherwise a hidden child
	/// with MeshFilter and MeshRenderer is created under this transform.
	/// </summary>
	GameObject DrawLine(Vector3[] points, Color startCcolor, Color endColor, float thickness, GameObject LineObj = null) {

		MeshFilter meshFilter = null;

		if (LineObj == null) {
			LineObj = new GameObject();
			LineObj.hideFlags = HideFlags.HideInHierarchy;
			LineObj.name = "LineProRenderer Line";
			LineObj.transform.parent = transform;
			if (useWorldSpace) {
				LineObj.transform.position = points[0];
			}
			else {
				LineObj.transform.position = transform.position;
			}
			
			meshFilter = LineObj.AddComponent<MeshFilter>();
			LineObj.AddComponent<MeshRenderer>();
		}
		else {
			meshFilter = LineObj.GetComponent<MeshFilter>();
		}

		// Half widths, since MakeQuad offsets by thickness on each side.
		float tStart = thickness * 0.5f;
		float tEnd = endWidth * 0.5f;
		
		// n points give n/2 quads of four vertices each, so 2n vertices; for example, 6 points
		// give 12.
		Vector3[] vertices = new Vector3[points.Length * 2];
		Vector2[] uvs = new Vector2[points.Length * 2];
		Color[] colors = new Color[vertices.Length];
		int[] indices = new int[points.Length * 2];
		
		int curPoint = 0;
		for (int i = 0; i < vertices.Length; i += 4) {

			// The width is blended by vertex position: with 12 vertices, i=0 and 4 get fractions 0
			// and 1/3, and the last quad is forced to tEnd. For startWidth 1 and endWidth 3 the
			// half widths are 0.5, about 0.83 and 1.5.
			float thickNess = Mathf.Lerp(tStart, tEnd, i / (float)vertices.Length);
			if (i == (vertices.Length - 4)) {
				thickNess = tEnd;
			}

			Vector3[] quad = null;
			if (useWorldSpace) {
				quad = MakeQuad(LineObj, points[curPoint], points[curPoint + 1], thickNess);
			}
			else {
				quad = MakeQuad(LineObj, transform.TransformPoint(points[curPoint]), transform.TransformPoint(points[curPoint + 1]), thickNess);
			}

			// Stored per quad as start+, start-, end-, end+, so index i-1 is the previous quad's
			// end+ and i-2 its end-.
			vertices[i] = quad[0];
			vertices[i + 1] = quad[3];
			vertices[i + 2] = quad[2];
			vertices[i + 3] = quad[1];

			// Welds only when a pair starts exactly where the previous pair ended, closing the gap
			// at that joint.
			if (i >= 4 && points[curPoint] == points[curPoint - 1]) {
				
				float dist1 = Vector3.Distance(vertices[i], vertices[i - 1]);
				// For width 1 the limit is about 0.71; corners closer than this are treated as the
				// same side and merged at their midpoint.
				float limitDist = thickness / 1.4f;

				if (dist1 <= limitDist) { 
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 1], dist1 * 0.5f);
					vertices[i - 1] = vertices[i];
				}
				else {
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 2], dist1 * 0.5f);
					vertices[i - 2] = vertices[i];
				}

				dist1 = Vector3.Distance(vertices[i + 1], vertices[i - 2]);

				if (dist1 <= limitDist) {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 2], dist1 * 0.5f);
					vertices[i - 2] = vertices[i + 1];
				}
				else {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 1], dist1 * 0.5f);
					vertices[i - 1] = vertices[i + 1];
				}
			}
			
			curPoint += 2;		
		}
		
		
		curPoint = 1;
		// The U coordinate steps by one over the segment count (n/2) per quad; with 6 points the
		// steps are a third and two thirds, and the last quad is clamped to 1.
		float curDist = (1.0f / (float)(points.Length / 2));
		for (int i = 0; i < uvs.Length; i += 4) {

			float curV = curPoint * curDist;
			
			if (i == 0) {
				uvs[i] = new Vector2(0, 1);
				uvs[i + 1] = new Vector2(0, 0);
			}
			else {
				// Each quad starts with the previous quad's end UVs, so U runs on without jumps; V
				// is 1 on the + side and 0 on the - side.
				uvs[i] = uvs[i - 1];
				uvs[i + 1] = uvs[i - 2];
			}

			uvs[i + 2] = new Vector2(curV, 0);
			uvs[i + 3] = new Vector2(curV, 1);

			if (i == uvs.Length - 4) {
				uvs[i + 2] = new Vector2(1, 0);
				uvs[i + 3] = new Vector2(1, 1);
			}
			
			curPoint++;
		}

		// For example, with 8 vertices vertex 4 gets 4/7 of the way from startColor to endColor,
		// so the four corners of one quad differ slightly.
		for (int i = 0; i < vertices.Length; i++) {
			float curColor = i / ((float)vertices.Length - 1);
			colors[i] = Color.Lerp(startColor, endColor, curColor);
		}
		
		// Quads topology takes each run of four indices as one quad in the corner order set above.
		for (int i = 0; i < indices.Length; i++) {
			indices[i] = i;
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.SetIndices(indices, MeshTopology.Quads, 0);
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		// At play time the instance mesh and material setters are used; in edit mode the shared
		// ones are used. At play time the previous redraw's mesh is released, since Update makes a
		// new one every frame.
		if (IsEditorPlaying) {
			Destroy(meshFilter.sharedMesh);
			meshFilter.mesh = mesh;
			LineObj.renderer.material = material;
		}
		else {
			meshFilter.sharedMesh = mesh;
			LineObj.renderer.sharedMaterial = material;
		}
		
		return LineObj;
	}

	/// <summary>
	/// Same steps as DrawLine, but consecutive points form segments: curPoint advances by one, and
	/// every joint after the first quad is welded.
	/// </summary>
	GameObject DrawStripLine(Vector3[] points, Color startCcolor, Color endColor, float thickness, GameObject LineObj = null) {

		MeshFilter meshFilter = null;

		if (LineObj == null) {
			LineObj = new GameObject();
			LineObj.hideFlags = HideFlags.HideInHierarchy;
			LineObj.name = "LineProRenderer Line";
			LineObj.transform.parent = transform;
			if (useWorldSpace) {
				LineObj.transform.position = points[0];
			}
			else {
				LineObj.transform.position = transform.position;
			}
			
			meshFilter = LineObj.AddComponent<MeshFilter>();
			LineObj.AddComponent<MeshRenderer>();
		}
		else {
			meshFilter = LineObj.GetComponent<MeshFilter>();
		}

		float tStart = thickness * 0.5f;
		float tEnd = endWidth * 0.5f;
		
		// n points give n-1 quads; one point gives empty arrays and an empty mesh.
		Vector3[] vertices = new Vector3[(points.Length - 1) * 4];
		Vector2[] uvs = new Vector2[(points.Length - 1) * 4];
		Color[] colors = new Color[vertices.Length];
		int[] indices = new int[(points.Length - 1) * 4];

		
		int curPoint = 0;
		for (int i = 0; i < vertices.Length; i += 4) {
			
			float thickNess = Mathf.Lerp(tStart, tEnd, i / (float)vertices.Length);
			if (i == (vertices.Length - 4)) {
				thickNess = tEnd;
			}

			Vector3[] quad = null;

			if (useWorldSpace) {
				quad = MakeQuad(LineObj, points[curPoint], points[curPoint + 1], thickNess);
			}
			else {
				quad = MakeQuad(LineObj, transform.TransformPoint(points[curPoint]), transform.TransformPoint(points[curPoint + 1]), thickNess);
			}
				
			vertices[i] = quad[0];
			vertices[i + 1] = quad[3];
			vertices[i + 2] = quad[2];
			vertices[i + 3] = quad[1];


			// In a strip every segment after the first starts at the previous end point, so no
			// equality test is needed here.
			if (i >= 4) {
				
				float dist1 = Vector3.Distance(vertices[i], vertices[i - 1]);
				float limitDist = thickness / 1.4f;

				if (dist1 <= limitDist) { 
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 1], dist1 * 0.5f);
					vertices[i - 1] = vertices[i];
				}
				else {
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 2], dist1 * 0.5f);
					vertices[i - 2] = vertices[i];
				}

				dist1 = Vector3.Distance(vertices[i + 1], vertices[i - 2]);

				if (dist1 <= limitDist) {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 2], dist1 * 0.5f);
					vertices[i - 2] = vertices[i + 1];
				}
				else {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 1], dist1 * 0.5f);
					vertices[i - 1] = vertices[i + 1];
				}
			}


			curPoint += 1;		
		}

		
		curPoint = 1;
		// U steps by 1/(n-1): with 4 points the quads end at 1/3, 2/3 and, clamped, 1.
		float curDist = (1.0f / (float)(points.Length - 1));
		for (int i = 0; i < uvs.Length; i += 4) {

			float curV = curPoint * curDist;
			
			if (i == 0) {
				uvs[i] = new Vector2(0, 1);
				uvs[i + 1] = new Vector2(0, 0);
			}
			else {
				uvs[i] = uvs[i - 1];
				uvs[i + 1] = uvs[i - 2];
			}
			
			uvs[i + 2] = new Vector2(curV, 0);
			uvs[i + 3] = new Vector2(curV, 1);
			
			if (i == uvs.Length - 4) {
				uvs[i + 2] = new Vector2(1, 0);
				uvs[i + 3] = new Vector2(1, 1);
			}
			
			curPoint++;
		}

		for (int i = 0; i < vertices.Length; i++) {
			float curColor = i / ((float)vertices.Length - 1);
			colors[i] = Color.Lerp(startColor, endColor, curColor);
		}
		
		for (int i = 0; i < indices.Length; i++) {
			indices[i] = i;
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.SetIndices(indices, MeshTopology.Quads, 0);
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		if (IsEditorPlaying) {
			Destroy(meshFilter.sharedMesh);
			meshFilter.mesh = mesh;
			LineObj.renderer.material = material;
		}
		else {
			meshFilter.sharedMesh = mesh;
			LineObj.renderer.sharedMaterial = material;
		}

		return LineObj;
	}
	
	/// <summary>
	/// Removes the child together with this component; Destroy is used at play time and
	/// DestroyImmediate in the editor, where Destroy is not allowed.
	/// </summary>
	void OnDestroy() {
		if (showDebug) {
			Debug.Log("OnDestroy.");
		}
		if (IsEditorPlaying) {
			if (showDebug) {
				Debug.Log("OnDestroy : Destroy My Line.");
			}
			Destroy(myLine);
		}
		else {
			if (showDebug) {
				Debug.Log("OnDestroy : DestroyImmediate My Line.");
			}
			DestroyImmediate(myLine);
		}
	}

	/// <summary>
	/// Does nothing before the child exists; since redraws reuse the same child, the setting is
	/// kept until the child is destroyed.
	/// </summary>
	public void SetRendererEnabled(bool _isEnabled) {

		if (myLine != null) {
			if (myLine.renderer.enabled != _isEnabled) {
				myLine.renderer.enabled = _isEnabled;
			}
		}
	}

}
