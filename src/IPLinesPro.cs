using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IPLinesPro.
/// Draw 3D Lines!
/// 
/// To use this asset: 
/// 1. Drop the form or destruction gameObject the script IPLinesPro.cs inside your scene.
/// 2. Call the functions IPLinesPro.Line, IPLinesPro.Circle, IPLinesPro.WireFrame, IPLinesPro.Box etc.. from your scripts.
/// 
/// Usage:
/// 	 IPLinesPro.Line(Vector3 point1, Vector3 point2, Color color);
/// 	 IPLinesPro.Line(Vector3[] points, Color color);
/// 	 IPLinesPro.Box(Bounds bounds, Color color);
/// 	 IPLinesPro.Circle(int segments, Vector2 radius, Color color);
/// 	 IPLinesPro.WireFrame(Transform myTransform, Color color);
/// Returns:
///		GameObject
/// Example:
/// 	 IPLinesPro.Line(new Vector3(0,1,0), new Vector3(10,10,0), Color.red);
///      IPLinesPro.Circle(10, new Vector2(1,1), Color.red);
///      mesh = IPLinesPro.Line(points, color, thickness, TypeLine.Strip, BehaviorLine.Fixed);
///      IPLinesPro.PointFrame(transform, 0, Color.red);
///      myVector = IPLinesPro.GetCirclePoints(10, new Vector2(1,1));
/// </summary>

public static class IPLinesPro {
	
	//Class members: 
	/// <summary>
	/// Line Material
	/// </summary>
	private static Material lineMaterial;
	/// <summary>
	/// Default Line Material
	/// </summary>
	private static Material defaultLineMaterial;
	/// <summary>
	/// This objects contains all IPLinesPro GameObjects
	/// </summary>
	private static GameObject IPLinesProContainer;
	/// <summary>
	/// List of the created Lines
	/// </summary>
	private static List<GameObject> LineObjects = new List<GameObject>();
	/// <summary>
	/// Camera used for bilboarding lines
	/// </summary>
	private static Camera MyCamera;
	/// <summary>
	/// If is in runtime or editor
	/// </summary>
	private static bool isInRuntime = true;
	/// <summary>
	/// Flag for know if IPLinesPro is inicialized
	/// </summary>
	private static bool isInicialized = false;
	#region Class Functions
	//Class functions:


	/// <summary>
	/// Deletes the line.
	/// </summary>
	/// <param name='_line'>
	///	The Line.
	/// </param>
	public static void DeleteLine (GameObject _line) {
		// The line is removed from the list before it is destroyed, so ActivateLines and
		// RenderLines never go through a destroyed object.
		IPLinesPro.LineObjects.Remove(_line);
		GameObject.Destroy(_line);
	}
	
	/// <summary>
	/// Activates the lines.
	/// </summary>
	/// <param name='_active'>
	/// True/flase.
	/// </param>
	public static void ActivateLines(bool _active) {
		foreach ( GameObject lineObj in IPLinesPro.LineObjects ) {
			lineObj.SetActive(_active);
		}
	}
	
	/// <summary>
	/// Renders the lines.
	/// </summary>
	/// <param name='_active'>
	/// True/flase.
	/// </param>
	public static void RenderLines(bool _active) {
		foreach ( GameObject lineObj in IPLinesPro.LineObjects ) {
			lineObj.renderer.enabled = _active;
		}
	}
	
	/// <summary>
	/// Sets the camera.
	/// </summary>
	/// <param name='_camera'>
	/// IPLinesPro.Camera to use for billboarding Lines
	/// </param>
	public static void SetCamera(Camera _camera) {
		if(_camera == null) {
			IPLinesPro.MyCamera = null;
		}else { 
			IPLinesPro.MyCamera = _camera;
		}
	}
	
	/// <summary>
	/// Gets the camera.
	/// </summary>
	/// <returns>
	/// The camera.
	/// </returns>
	public static Camera GetCamera() {
		// Initialising first takes the main camera, so a Fixed draw that clears the camera around
		// itself restores that camera afterwards, not null.
		if( !isInicialized ) {
			Inicialize();
		}
		return IPLinesPro.MyCamera;
	}
	
	/// <summary>
	/// Sets the material.
	/// </summary>
	/// <param name='_material'>
	/// _material.
	/// </param>
	public static void SetMaterial(Material _material) {
		if( _material != null) {
			lineMaterial = _material;
		}
	}
	
	/// <summary>
	/// Gets the material.
	/// </summary>
	/// <returns>
	/// The material.
	/// </returns>
	public static Material GetMaterial() {
		return lineMaterial;
	}
	
	/// <summary>
	/// Sets the default material.
	/// </summary>
	public static void SetDefaultMaterial() {
		lineMaterial = defaultLineMaterial;
	}
	
	/// <summary>
	/// Sets the flag runtime.
	/// </summary>
	/// <param name='_flag'>
	/// _flag.
	/// </param>
	public static void SetRuntimeFlag(bool _flag) {
		isInRuntime = _flag;
	}
	
	/// <summary>
	/// Sets the color.
	/// </summary>
	/// <param name='_meshLine'>
	/// The line GameObject.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	public static void SetColor(GameObject _meshLine, Color color)  {
		if( isInRuntime ) {
			// Each shader keeps its color in a different property, so the shader is checked first.
			// A material with any other shader keeps its color unchanged.
			if( _meshLine.renderer.material.shader == Shader.Find("Particles/Additive") ) {
				// Writing through .material gives the renderer its own material copy, so other
				// lines keep their color.
				_meshLine.renderer.material.SetColor ("_TintColor", color);
			}else if( _meshLine.renderer.material.shader == Shader.Find("Custom/DoubleSided") ) {
				_meshLine.renderer.material.color = color;
				_meshLine.renderer.material.SetColor("_Back", color);
			}
		}else {
			if( _meshLine.renderer.sharedMaterial.shader == Shader.Find("Particles/Additive") ) {
				// Writing through .sharedMaterial changes the material asset itself, so every
				// renderer using it changes color too.
				_meshLine.renderer.sharedMaterial.SetColor ("_TintColor", color);
			}else if( _meshLine.renderer.sharedMaterial.shader == Shader.Find("Custom/DoubleSided") ) {
				_meshLine.renderer.sharedMaterial.color = color;
				_meshLine.renderer.sharedMaterial.SetColor("_Back", color);
			}
		}
	}
	#endregion
	#region Auxiliar functions
	
	public static void Inicialize() {
		
		// Initialisation runs only once. Draw functions call this lazily, so explicit calls are
		// optional.
		if( !isInicialized ) {
			
			//Create Container:
			if( isInRuntime ) {
				IPLinesPro.IPLinesProContainer = new GameObject();
				IPLinesPro.IPLinesProContainer.name = "Lines Pro Container";
			}
			//Set Camera if not sets.
			if( IPLinesPro.MyCamera == null ) {
				// If no camera has been set, the main camera is used. If there is none, quads use
				// the camera-independent fallback.
				IPLinesPro.MyCamera = Camera.main;
			}
			
			//Set Material
			defaultLineMaterial = Resources.Load("LineMaterial", typeof(Material)) as Material;
			// A material set through SetMaterial before initialisation is kept. The loaded asset
			// is used only when none is set.
			if( IPLinesPro.lineMaterial == null ) {
				lineMaterial = defaultLineMaterial;
			}
			
			isInicialized = true;
		}
	}
	
	/// <summary>
	/// Lerps the by distance.
	/// </summary>
	/// <returns>
	/// The by distance.
	/// </returns>
	/// <param name='A'>
	/// A.
	/// </param>
	/// <param name='B'>
	/// B.
	/// </param>
	/// <param name='x'>
	/// The float value.
	/// </param>
	private static Vector3 LerpByDistance(Vector3 A, Vector3 B, float x) {
		// This moves A a distance x toward B. With x equal to half of |B - A|, the result is their
		// midpoint.
		Vector3 P = x * Vector3.Normalize(B - A) + A;
		return P;
	}
	
	/// <summary>
	/// Makes the quad basic.
	/// </summary>
	/// <returns>
	/// The quad basic.
	/// </returns>
	/// <param name='LineObj'>
	/// The line GameObject.
	/// </param>
	/// <param name='start'>
	/// Line start.
	/// </param>
	/// <param name='end'>
	/// Line end.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	private static Vector3[] MakeQuadBasic(GameObject LineObj, Vector3 start, Vector3 end, float thickness) {
		Vector3[] verts;
		verts = new Vector3[4];
		// This uses no camera. The offset lies in the plane through the origin, start and end, so
		// the width direction depends only on the world positions.
		Vector3 P = Vector3.Cross(start, end);
		Vector3 H = Vector3.Cross(P, end - start);
		H.Normalize();
		// Corners are computed in world space and then converted into the line object's local
		// space, because the mesh is rendered through that object's transform.
		verts[0] = LineObj.transform.InverseTransformPoint(start + H * thickness);
		verts[1] = LineObj.transform.InverseTransformPoint(end + H * thickness);
		verts[2] = LineObj.transform.InverseTransformPoint(end + H * -thickness);
		verts[3] = LineObj.transform.InverseTransformPoint(start + H * -thickness);
		
		return verts;
	}
	
	/// <summary>
	/// Makes the quad.
	/// </summary>
	/// <returns>
	/// The quad.
	/// </returns>
	/// <param name='LineObj'>
	/// The line GameObject.
	/// </param>
	/// <param name='start'>
	/// Line start.
	/// </param>
	/// <param name='end'>
	/// Line end.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	private static Vector3[] MakeQuad(GameObject LineObj, Vector3 start, Vector3 end, float thickness) {
		
		// With no camera, the camera-independent quad is used. Fixed behaviour relies on this by
		// clearing the camera around the draw call.
		if( MyCamera == null ) {
			return MakeQuadBasic(LineObj, start, end, thickness);
		}
		
		Vector3[] verts;
		verts = new Vector3[4];
		// H is perpendicular to both the view direction and the segment, so the quad's width faces
		// the camera at the moment the mesh is built. It does not update later as the camera
		// moves.
		Vector3 P = MyCamera.transform.position - start;
		P.Normalize();
		Vector3 H = Vector3.Cross(P, end - start);
		H.Normalize();
		verts[0] = LineObj.transform.InverseTransformPoint(start + H * thickness);
		verts[1] = LineObj.transform.InverseTransformPoint(end + H * thickness);
		verts[2] = LineObj.transform.InverseTransformPoint(end + H * -thickness);
		verts[3] = LineObj.transform.InverseTransformPoint(start + H * -thickness);
		
		return verts;
	}
	
	/// <summary>
	/// Creates the line game object.
	/// </summary>
	/// <returns>
	/// The line game object.
	/// </returns>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <param name='_name'>
	/// Name, the new GameObject name.
	/// </param>
	private static GameObject CreateLineGameObject( GameObject _meshLine, string _name = "Line" ) {
		
		// An existing object passed in is reused as is. It is expected to already have a
		// MeshFilter and a renderer.
		if( _meshLine == null ) {
			_meshLine = new GameObject();
			_meshLine.AddComponent<MeshFilter>();
			_meshLine.AddComponent<MeshRenderer>();
			if( isInRuntime ) {
				_meshLine.name = _name;
				_meshLine.transform.parent = IPLinesPro.IPLinesProContainer.transform;
				IPLinesPro.LineObjects.Add(_meshLine);
			}
		}
		return _meshLine;
	}

	#endregion
	#region Draw Functions
	//Mesh Draw functions:
	
	/// <summary>
	/// Line the specified lineStart, lineEnd and color.
	/// </summary>
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineBehavior'>
	/// If we want the GameObject scaled when the distance between the object and the camera increments (Fixed),\n
	/// Or if we want that don't care the distance to the camera and the object look to the camera always (Interactive)
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The line GameObject.
	/// </param>
	public static GameObject Line(Vector3 lineStart, Vector3 lineEnd, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip, BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null) {
		
		Camera cam = GetCamera();
		
		// Thickness 1 uses the line topology, so no quads are built. Any other value builds quad
		// meshes.
		if( thickness == 1 ) {
			if( lineType == TypeLine.Line ) {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawLine(lineStart, lineEnd, color, _meshLine);
				}else {
					// Clearing the camera makes MakeQuad fall back to MakeQuadBasic, which gives a
					// width that does not depend on the view. The previous camera is restored
					// straight after. The same pattern is used in every draw function.
					IPLinesPro.SetCamera(null);
					_meshLine = DrawLine(lineStart, lineEnd, color, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}else {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawStripLine(lineStart, lineEnd, color, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawStripLine(lineStart, lineEnd, color, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}
		}else {
			if( lineType == TypeLine.Line ) {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawLine(lineStart, lineEnd, color, thickness, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawLine(lineStart, lineEnd, color, thickness, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}else {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawStripLine(lineStart, lineEnd, color, thickness, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawStripLine(lineStart, lineEnd, color, thickness, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}
		}
		
		return _meshLine;
	}
	
	/// <summary>
	/// Draw a strip mesh.
	/// </summary>
	/// <param name='points'>
	/// Array of Vector3.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineBehavior'>
	/// If we want the GameObject scaled when the distance between the object and the camera increments (Fixed),\n
	/// Or if we want that don't care the distance to the camera and the object look to the camera always (Interactive)
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The line GameObject.
	/// </param>
	public static GameObject Line(Vector3[] points, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip,
					BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null) {
		
		Camera cam = GetCamera();
		
		if( thickness == 1 ) {
			if( lineType == TypeLine.Line ) {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawLine(points, color, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawLine(points, color, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}else {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawStripLine(points, color, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawStripLine(points, color, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}
		}else {
			if( lineType == TypeLine.Line ) {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawLine(points, color, thickness, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawLine(points, color, thickness, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}else {
				if( lineBehavior == BehaviorLine.Interactive ) {
					_meshLine = DrawStripLine(points, color, thickness, _meshLine);
				}else {
					IPLinesPro.SetCamera(null);
					_meshLine = DrawStripLine(points, color, thickness, _meshLine);
					IPLinesPro.SetCamera(cam);
				}
			}
		}
		
		return _meshLine;
	}
	
	/// <summary>
	/// Draw a Bounding Box.
	/// </summary>
	/// <param name='bounds'>
	/// Drawn using bounds.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineBehavior'>
	/// If we want the GameObject scaled when the distance between the object and the camera increments (Fixed),\n
	/// Or if we want that don't care the distance to the camera and the object look to the camera always (Interactive)
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The GameObject of the Line.
	/// </param>
	public static GameObject Box(Bounds bounds, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip, 
					BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null) {
		
		Camera cam = GetCamera();
		
		if( thickness == 1 ) {
			if( lineBehavior == BehaviorLine.Interactive ) {
				_meshLine = DrawBox(bounds, color, lineType, _meshLine);
			}else {
				IPLinesPro.SetCamera(null);
				_meshLine = DrawBox(bounds, color, lineType, _meshLine);
				IPLinesPro.SetCamera(cam);
			}
		}else {
			if( lineBehavior == BehaviorLine.Interactive ) {
				_meshLine = DrawBox(bounds, color, thickness, lineType, _meshLine);
			}else {
				IPLinesPro.SetCamera(null);
				_meshLine = DrawBox(bounds, color, thickness, lineType, _meshLine);
				IPLinesPro.SetCamera(cam);
			}
		}
		
		return _meshLine;
	}
	
	/// <summary>
	/// Wireframe the mesh.
	/// </summary>
	/// <param name='myTransform'>
	/// The transform.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param> 
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineBehavior'>
	/// If we want the GameObject scaled when the distance between the object and the camera increments (Fixed),\n
	/// Or if we want that don't care the distance to the camera and the object look to the camera always (Interactive)
	/// </param>
	/// <param name='wireframedObject'>
	/// The wireframed GameObject.
	/// </param>
	/// <returns>
	/// GameObject of the mesh.
	/// </returns>
	public static GameObject WireFrame(Transform myTransform, Color color, float thickness = 1, BehaviorLine lineBehavior = BehaviorLine.Fixed, GameObject wireframedObject = null) {
		
		if( lineBehavior == BehaviorLine.Interactive ) {
			wireframedObject = DrawWireFrame(myTransform, color, thickness, wireframedObject);
		}else {
			Camera cam = IPLinesPro.GetCamera();
			IPLinesPro.SetCamera(null);
			wireframedObject = DrawWireFrame(myTransform, color, thickness, wireframedObject);
			IPLinesPro.SetCamera(cam);
		}
			
		return wireframedObject;
	}
	
	/// <summary>
	/// Draw a circle.
	/// </summary>
	/// <param name='segments'>
	/// Segments of circle.
	/// </param>
	/// <param name='radius'>
	/// Radius.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineBehavior'>
	/// If we want the GameObject scaled when the distance between the object and the camera increments (Fixed),\n
	/// Or if we want that don't care the distance to the camera and the object look to the camera always (Interactive)
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The GameObject of the Line.
	/// </param>
	/// <returns>
	/// GameObject of the circle.
	/// </returns>
	public static GameObject Circle(int segments, Vector2 radius, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip,
					BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null) {
		
		if( lineBehavior == BehaviorLine.Interactive ) {
			_meshLine = DrawCircle(segments, radius, color, thickness, lineType, _meshLine);
		}else {
			Camera cam = IPLinesPro.GetCamera();
			IPLinesPro.SetCamera(null);
			_meshLine = DrawCircle(segments, radius, color, thickness, lineType, _meshLine);
			IPLinesPro.SetCamera(cam);
		}
		
		return _meshLine;
	}
	
	/// <summary>
	/// Draw a simple segment.
	/// </summary>
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <returns>
	/// GameObject of the segment.
	/// </returns>
	private static GameObject DrawLine(Vector3 lineStart, Vector3 lineEnd, Color color, GameObject _meshLine = null ) {
		//Gets the points for mesh creation.
		Vector3[] points = {lineStart, lineEnd};
		return DrawLine(points, color, _meshLine);
	}
	private static GameObject DrawLine(Vector3[] points, Color color, GameObject _meshLine = null ) {
		
		if( !isInicialized ) {
			Inicialize();
		}
		
		//Create Container for the line:
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		
		//Get MeshFilter:
		MeshFilter mf = _meshLine.GetComponent<MeshFilter>();
		
		//vertex Array:
		Vector3[] vertices = new Vector3[points.Length];
		//Array uv:
		Vector2[] uvs = new Vector2[points.Length];
		//Indices array:
		int[] tris = new int[points.Length];
		
		//Creating the vert array:
		for (int i=0; i<points.Length; i++) {							
			vertices[i] = points[i];
		}
		
		//Create an fullfill the uv array:
		for (int i=0; i<points.Length; i++) {
			uvs[i] = Vector2.zero;
		}
		
		//Fullfill the indices Array:
		for (int i=0; i<points.Length; i++) {
			tris[i] = i;
		}
		//Create the mesh:
		Mesh m = new Mesh();
		m.vertices = vertices;
		m.uv = uvs;
		// Line topology reads the indices as pairs, so an odd trailing point draws nothing.
		m.SetIndices(tris, MeshTopology.Lines, 0);
		
		//Sets mesh and material:
		if( isInRuntime ) {
			// At runtime, .mesh and .material give this renderer its own copies. In editor mode,
			// the shared assets are assigned instead.
			mf.mesh = m;
			_meshLine.renderer.material = lineMaterial;
		}else {
			mf.sharedMesh = m;
			_meshLine.renderer.sharedMaterial = lineMaterial;
		}
		
		//Set Color:
		SetColor(_meshLine, color);
		
		return _meshLine;
	}
	
	/// <summary>
	/// Draw a simple strip segment.
	/// </summary>
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <returns>
	/// GameObject of the segment.
	/// </returns>
	private static GameObject DrawStripLine(Vector3 lineStart, Vector3 lineEnd, Color color, GameObject _meshLine = null) {
		//Gets the points for mesh creation.
		Vector3[] points = {lineStart, lineEnd};
		return DrawStripLine(points, color, _meshLine);
	}
	private static GameObject DrawStripLine(Vector3[] points, Color color, GameObject _meshLine = null ) {
		
		if( !isInicialized ) {
			Inicialize();
		}
		
		//Create Container for the line:
		_meshLine = CreateLineGameObject(_meshLine, "Line");

		//Get MeshFilter:
		MeshFilter mf = _meshLine.GetComponent<MeshFilter>();
		
		//vertex Array:
		Vector3[] vertices = new Vector3[points.Length];
		//Array uv:
		Vector2[] uvs = new Vector2[points.Length];
		//Indices array:
		int[] tris = new int[points.Length];
		
		//Creating the vert array:
		for (int i=0; i<points.Length; i++) {							
			vertices[i] = points[i];
		}
		
		//Create an fullfill the uv array:
		for (int i=0; i<points.Length; i++) {
			uvs[i] = Vector2.zero;
		}
		
		//Fullfill the indices Array:
		for (int i=0; i<points.Length; i++) {
			tris[i] = i;
		}
		//Create the mesh:
		Mesh m = new Mesh();
		m.vertices = vertices;
		m.uv = uvs;
		// A line strip joins every consecutive point, so n points draw n - 1 segments.
		m.SetIndices(tris, MeshTopology.LineStrip, 0);
		m.RecalculateBounds();
		
		//Sets mesh and material:
		if( isInRuntime ) {
			mf.mesh = m;
			_meshLine.renderer.material = lineMaterial;
		}else {
			mf.sharedMesh = m;
			_meshLine.renderer.sharedMaterial = lineMaterial;
		}
		
		//Set Color:
		SetColor(_meshLine, color);
		
		return _meshLine;
	}
	
	/// <summary>
	/// Draw a Bounding Box.
	/// </summary>
	/// <param name='bounds'>
	/// Drawn using bounds.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The GameObject of the Line.
	/// </param>
	private static GameObject DrawBox(Bounds bounds, Color color, TypeLine lineType = TypeLine.Strip, GameObject _meshLine = null) {
		
		// Each corner is the center plus the extents with signs flipped per axis. BoundsMaxPoint
		// is the corner where all signs are positive.
		Vector3 BoundsMaxPoint = bounds.center + bounds.extents;

		Vector3 v3TopFrontRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1, 1, 1));
		Vector3 v3TopBackLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1,1,-1));
		Vector3 v3TopBackRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1,1,-1));
		
		Vector3 v3BottomBackLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1,-1,1));
		Vector3 v3BottomFrontRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1,-1,1));
		Vector3 v3BottomFrontLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1,-1,-1));
		Vector3 v3BottomBackRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1,-1,-1));
		GameObject boundingLines;
		if( lineType == TypeLine.Strip ) {
			// This is a single strip that goes over all 12 box edges, with some edges traced
			// twice, so that one continuous path reaches every edge.
			Vector3[] points = {
		               	BoundsMaxPoint, v3TopFrontRight, v3TopBackRight, v3TopBackLeft, 
						BoundsMaxPoint, v3BottomBackLeft, v3BottomFrontRight, v3BottomBackRight, 
						v3BottomFrontLeft, v3BottomBackLeft, v3BottomFrontLeft, v3TopBackLeft, 
						v3TopBackRight, v3BottomBackRight, v3BottomFrontRight, v3TopFrontRight
			};
			boundingLines = DrawStripLine(points, color, _meshLine);
		}else {
			// Twelve separate edges are stored as 24 points, two per edge, which gives the even
			// count that the line path needs.
			Vector3[] points = {
				BoundsMaxPoint, v3TopFrontRight, BoundsMaxPoint, v3BottomBackLeft, BoundsMaxPoint, v3TopBackLeft, 
				v3TopBackRight, v3TopFrontRight, v3TopBackRight, v3BottomBackRight, v3TopBackRight, v3TopBackLeft, 
				v3BottomFrontLeft, v3TopBackLeft, v3BottomFrontLeft, v3BottomBackLeft, v3BottomFrontLeft, v3BottomBackRight, 
				v3BottomFrontRight, v3TopFrontRight, v3BottomFrontRight, v3BottomBackLeft, v3BottomFrontRight, v3BottomBackRight
			};
			boundingLines = DrawLine(points, color, _meshLine);
		}
		boundingLines.name = "BoundingBox Mesh";
		
		return boundingLines;
	}
	
	/// <summary>
	/// Draw the segment with a specific thickness.
	/// </summary>
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <returns>
	/// GameObject of the segment.
	/// </returns>
	private static GameObject DrawLine(Vector3 lineStart, Vector3 lineEnd, Color color, float thickness, GameObject _meshLine = null) {
		
		Vector3[] points = {lineStart, lineEnd};
		
		if( thickness == 1 ) {
			return DrawLine(points, color, _meshLine);
		}else {
			return DrawLine(points, color, thickness, _meshLine);
		}
		
	}
	
	/// <summary>
	/// Draw a strip segment with a specific thickness.
	/// </summary>
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <returns>
	/// GameObject of the segment.
	/// </returns>
	private static GameObject DrawStripLine(Vector3 lineStart, Vector3 lineEnd, Color color, float thickness, GameObject _meshLine = null) {
		
		Vector3[] points = {lineStart, lineEnd};
		
		if( thickness == 1 ) {
			return DrawStripLine(points, color, _meshLine);
		}else {
			return DrawStripLine(points, color, thickness, _meshLine);
		}
		
	}
	
	/// <summary>
	/// Draw the strip segment.
	/// </summary>
	/// <param name='points'>
	/// Points (Array of Vector3)
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <returns>
	/// GameObject of the segment.
	/// </returns>
	private static GameObject DrawLine(Vector3[] points, Color color, float thickness, GameObject _meshLine = null) {
		
		if( thickness == 1 ) {
			return DrawLine(points, color, _meshLine);
		}
		
		if( !isInicialized ) {
			Inicialize();
		}
		
		// Half the thickness in hundredths of a unit, because each quad side is pushed out by this
		// amount. Thickness 4 gives 0.02 per side, so the quad is 0.04 wide.
		float lineWidthFactor = thickness * 0.01f * 0.5f;
		
		// Points are read in pairs, one pair per separate segment, so an odd count would leave a
		// point with no partner.
		if( (points.Length%2) != 0 ) {
			Debug.LogWarning("IPLinesPro-DrawLine. IPLinesPro needs an even number of points or will not draw anything, man.");
			return null;
		}
		// Each pair becomes four quad corners, so the vertex count is twice the point count. It
		// has to fit in the 16-bit index range.
		if( (points.Length * 2) > 65535) {
			Debug.LogWarning("IPLinesPro-DrawLine. This line cannot be created. More than 65535 vertices are needed.");
			Debug.Log("Original verts Count: " + points.Length + " - Required verts for the line" + (points.Length * 2));
			return null;
		}
		
		//Create Container for the line, only once the points are accepted:
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		
		//Get MeshFilter:
		MeshFilter mf = _meshLine.GetComponent<MeshFilter>();
		
		//vertex Array:
		Vector3[] vertices = new Vector3[points.Length * 2];
		//Array uv:
		Vector2[] uvs = new Vector2[points.Length * 2];
		//Indices array:
		int[] tris = new int[points.Length * 2];
		
		//Creating the vert array:
		int idx = 0;
		// Each pass builds one quad from the pair points[idx], points[idx + 1], so idx moves by
		// two while i moves by four.
		for (int i=0; i<vertices.Length;i+=4) {
			Vector3[] verts;
			// MakeQuad faces the camera. In editor mode the quad is built from the fixed plane in
			// MakeQuadBasic instead.
			if( isInRuntime ) {
				verts = MakeQuad(_meshLine, points[idx], points[idx + 1], lineWidthFactor);
			}else {
				verts = MakeQuadBasic(_meshLine, points[idx], points[idx + 1], lineWidthFactor);
			}
			// The corners are stored as 0, 3, 2, 1, which reverses the winding MakeQuad returns.
			// The joint logic below depends on this order: i and i + 1 are the start edge, and i -
			// 2 and i - 1 are the previous quad's end edge.
			vertices[i] = verts[0];
			vertices[i + 1] = verts[3];
			vertices[i + 2] = verts[2];
			vertices[i + 3] = verts[1];
			
			// Corners are only welded when this segment starts exactly where the previous one
			// ended. Separate segments keep their open ends.
			if( i >= 4 && points[idx] == points[idx - 1] ) {
				float d = Vector3.Distance(vertices[i], vertices[i - 1]);
				// This is the weld threshold, a bit over the half width used in MakeQuad.
				// Thickness 4 gives 0.04 / 1.4, which is about 0.0286.
				float d2 = (thickness * 0.01f) / 1.4f;

				// When the start corner is close to the previous end corner i - 1, both move to
				// their midpoint, because LerpByDistance moves half the gap toward the target.
				// Otherwise the corner is paired with i - 2, which handles the case where the
				// segment has turned and the sides have swapped.
				if( d <= d2 ) {
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 1], d * 0.5f);
					vertices[i - 1] = vertices[i];
				}else {
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 2], d * 0.5f);
					vertices[i - 2] = vertices[i];
				}
				
				// The second start corner is welded the same way, trying i - 2 first so the two
				// start corners do not collapse onto the same point.
				d = Vector3.Distance(vertices[i + 1], vertices[i - 2]);
				if( d <= d2 ) {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 2], d * 0.5f);
					vertices[i - 2] = vertices[i + 1];
				}else {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 1], d * 0.5f);
					vertices[i - 1] = vertices[i + 1];
				}
			}
			idx += 2;
		}
		
		//Create an fullfill the uv array:
		idx = 1;
		// U runs from 0 to 1 along the whole line, one step per segment. With 4 points (2
		// segments) the size is 0.5, and with 6 points (3 segments) a third.
		float size = 1.0f / (points.Length * 0.5f);
		for (int i=0; i<uvs.Length;i+=4) {
			float uvIdx = idx * size;
			// Only the first quad starts at u = 0. Each later quad reuses the end UVs of the
			// previous quad, so the texture continues across joints.
			if( i == 0 ) {
				uvs[i] = new Vector2(0.0f, 1.0f);
				uvs[i + 1] = new Vector2(0.0f, 0.0f);
			}else {
				uvs[i] = uvs[i - 1];
				uvs[i + 1] = uvs[i - 2];
			}
			uvs[i + 2] = new Vector2(uvIdx, 0.0f);
			uvs[i + 3] = new Vector2(uvIdx, 1.0f);
			
			// The last quad is pinned to u = 1 so float steps cannot leave a gap at the far end.
			if( i == uvs.Length - 4 ) {
				uvs[i + 2] = new Vector2(1.0f, 0.0f);
				uvs[i + 3] = new Vector2(1.0f, 1.0f);
			}
			idx++;
		}
		
		//Fullfill the indices Array:
		for (int i=0; i<tris.Length;i++) {
			tris[i] = i;
		}
		//Create the mesh:
		Mesh m = new Mesh();
		m.vertices = vertices;
		m.uv = uvs;
		// Quad topology needs exactly four indices per quad. The indices are simply 0..n-1 because
		// the vertices are already laid out quad by quad.
		m.SetIndices(tris, MeshTopology.Quads, 0);
		m.RecalculateNormals();
		m.RecalculateBounds();
		
		//Sets mesh and material:
		if( isInRuntime ) {
			// The old mesh is emptied before it is replaced, so a reused line object does not keep
			// the stale geometry.
			if( mf.mesh ) {
				mf.mesh.Clear();
			}
			mf.mesh = m;
			_meshLine.renderer.material = lineMaterial;
		}else {
			if( mf.sharedMesh ) {
				mf.sharedMesh.Clear();
			}
			mf.sharedMesh = m;
			_meshLine.renderer.sharedMaterial = lineMaterial;
		}
		
		//Set Color:
		SetColor(_meshLine, color);
		
		return _meshLine;
	}
	
	/// <summary>
	/// Draw the strip segment.
	/// </summary>
	/// <param name='points'>
	/// Points (Array of Vector3)
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='_meshLine'>
	/// The form when _meshLine eq null a new GameObject will be created.
	/// </param>
	/// <returns>
	/// GameObject of the segment.
	/// </returns>
	private static GameObject DrawStripLine(Vector3[] points, Color color, float thickness, GameObject _meshLine = null) {
		
		if( thickness == 1 ) {
			return DrawStripLine(points, color, _meshLine);
		}

		if( !isInicialized ) {
			Inicialize();
		}
		
		//Create Container for the line:
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		
		//Get MeshFilter:
		MeshFilter mf = _meshLine.GetComponent<MeshFilter>();
		
		float lineWidthFactor = thickness * 0.01f * 0.5f;
		
		// A strip of n points has n - 1 segments of four corners each. For example, 10 points need
		// 36 vertices. At least two points are needed for any quad to exist.
		if( (points.Length - 1) * 4 > 65535) {
			Debug.LogWarning("IPLinesPro-DrawStripLine. This line cannot be created. More than 65535 vertices are needed.");
			Debug.Log("Original verts Count: " + points.Length + " - Required verts for the line: " + ((points.Length - 1) * 4));
			return null;
		}
		
		//vertex Array:
		Vector3[] vertices = new Vector3[(points.Length - 1) * 4];
		//Array uv:
		Vector2[] uvs = new Vector2[(points.Length - 1) * 4];
		//Indices array:
		int[] tris = new int[(points.Length - 1) * 4];
		
		//Creating the vert array:
		int idx = 0;
		// Consecutive points form segments, so idx moves by one. Every segment after the first
		// shares its start with the previous end, so the joint is always welded.
		for (int i=0; i<vertices.Length;i+=4) {
			Vector3[] verts;
			if( isInRuntime ) {
				verts = MakeQuad(_meshLine, points[idx], points[idx + 1], lineWidthFactor);
			}else {
				verts = MakeQuadBasic(_meshLine, points[idx], points[idx + 1], lineWidthFactor);
			}
			
			
			vertices[i] = verts[0];
			vertices[i + 1] = verts[3];
			vertices[i + 2] = verts[2];
			vertices[i + 3] = verts[1];
			
			if( i >= 4 ) {
				float d = Vector3.Distance(vertices[i], vertices[i - 1]);
				float d2 = (thickness * 0.01f) / 1.4f;
				
				if( d <= d2 ) {
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 1], d * 0.5f);
					vertices[i - 1] = vertices[i];
				}else {
					vertices[i] = LerpByDistance(vertices[i], vertices[i - 2], d * 0.5f);
					vertices[i - 2] = vertices[i];
				}
				
				d = Vector3.Distance(vertices[i + 1], vertices[i - 2]);
				if( d <= d2 ) {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 2], d * 0.5f);
					vertices[i - 2] = vertices[i + 1];
				}else {
					vertices[i + 1] = LerpByDistance(vertices[i + 1], vertices[i - 1], d * 0.5f);
					vertices[i - 1] = vertices[i + 1];
				}
			}
			idx++;
		}
		
		//Create an fullfill the uv array:
		idx = 1;
		// The strip has n - 1 segments, so each one covers 1 / (n - 1) of U. With 3 points the
		// size is 0.5.
		float size = 1.0f / (points.Length - 1.0f);
		for (int i=0; i<uvs.Length;i+=4) {
			float uvIdx = idx * size;
			if( i == 0 ) {
				uvs[i] = new Vector2(0.0f, 1.0f);
				uvs[i + 1] = new Vector2(0.0f, 0.0f);
			}else {
				uvs[i] = uvs[i - 1];
				uvs[i + 1] = uvs[i - 2];
			}
			uvs[i + 2] = new Vector2(uvIdx, 0.0f);
			uvs[i + 3] = new Vector2(uvIdx, 1.0f);
			
			if( i == uvs.Length - 4 ) {
				uvs[i + 2] = new Vector2(1.0f, 0.0f);
				uvs[i + 3] = new Vector2(1.0f, 1.0f);
			}
			idx++;
		}
		
		//Fullfill the indices Array:
		for (int i=0; i<tris.Length;i++) {
			tris[i] = i;
		}
		//Create the mesh:
		Mesh m = new Mesh();
		m.vertices = vertices;
		m.uv = uvs;
		m.SetIndices(tris, MeshTopology.Quads, 0);
		m.RecalculateNormals();
		m.RecalculateBounds();
		
		//Sets mesh and material:
		if( isInRuntime ) {
			mf.mesh = m;
			_meshLine.renderer.material = lineMaterial;
		}else {
			mf.sharedMesh = m;
			_meshLine.renderer.sharedMaterial = lineMaterial;
		}
		
		//Set Color:
		SetColor(_meshLine, color);
		
		return _meshLine;
	}

	/// <summary>
	/// Draw a Bounding Box.
	/// </summary>
	/// <param name='bounds'>
	/// Drawn using bounds.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The GameObject of the Line.
	/// </param>
	private static GameObject DrawBox(Bounds bounds, Color color, float thickness, TypeLine lineType = TypeLine.Strip, GameObject _meshLine = null) {

		if( thickness == 1 ) {
			return DrawBox(bounds, color, lineType, _meshLine);
		}
		
		Vector3 BoundsMaxPoint = bounds.center + bounds.extents;

		Vector3 v3TopFrontRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1, 1, 1));
		Vector3 v3TopBackLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1,1,-1));
		Vector3 v3TopBackRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1,1,-1));
		
		Vector3 v3BottomBackLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1,-1,1));
		Vector3 v3BottomFrontRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1,-1,1));
		Vector3 v3BottomFrontLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1,-1,-1));
		Vector3 v3BottomBackRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1,-1,-1));
		GameObject boundingLines;
		if( lineType == TypeLine.Strip ) {
			Vector3[] points = {
				BoundsMaxPoint, v3TopFrontRight, v3TopBackRight, v3TopBackLeft, BoundsMaxPoint, v3BottomBackLeft, 
				v3BottomFrontRight, v3BottomBackRight, v3BottomFrontLeft, v3BottomBackLeft, v3BottomFrontLeft, 
				v3TopBackLeft, v3TopBackRight, v3BottomBackRight, v3BottomFrontRight, v3TopFrontRight
				};
			boundingLines = DrawStripLine(points, color, thickness, _meshLine);
		}else {
			Vector3[] points = {
				BoundsMaxPoint, v3TopFrontRight, BoundsMaxPoint, v3BottomBackLeft, BoundsMaxPoint, v3TopBackLeft, 
				v3TopBackRight, v3TopFrontRight, v3TopBackRight, v3BottomBackRight, v3TopBackRight, v3TopBackLeft, 
				v3BottomFrontLeft, v3TopBackLeft, v3BottomFrontLeft, v3BottomBackLeft, v3BottomFrontLeft, v3BottomBackRight, 
				v3BottomFrontRight, v3TopFrontRight, v3BottomFrontRight, v3BottomBackLeft, v3BottomFrontRight, v3BottomBackRight
				};
			boundingLines = DrawLine(points, color, thickness, _meshLine);
		}
		boundingLines.name = "BoundingBox Mesh";

		return boundingLines;
	}
	
	/// <summary>
	/// Draw the specified segments, radius and color.
	/// </summary>
	/// <param name='segments'>
	/// Segments.
	/// </param>
	/// <param name='radius'>
	/// Radius.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='lineType'>
	/// TypeLine.Line only draw a simple segment\n
	/// TypeLine.Strip draw a strip line.
	/// </param>
	/// <param name='_meshLine'>
	/// The GameObject of the Line.
	/// </param>
	/// <returns>
	/// GameObject of the circle.
	/// </returns>
	private static GameObject DrawCircle(int segments, Vector2 radius, Color color, float thickness, TypeLine lineType = TypeLine.Strip, GameObject _meshLine = null) {
		//points.
		Vector3[] points = new Vector3[segments + 1];
		//x value
		float x;
		//y value
		float y;
		//z value
		float z = 0f;
		float angle = 0f;
		
		// segments must be at least 1. Otherwise there are too few points to form a segment.
		if( points.Length < 2 ) {
			return null;
		}
		
		if( points.Length >= 65535 ) {
			Debug.LogWarning("IPLinesPro-DrawCircle. This circle cannot be created using many segments. More than 65535 vertices are needed.");
			return null;
		}
		
		// The points array has segments + 1 entries. The last angle reaches 360°, so the final
		// point lands on the first and closes the loop. The circle lies in the XZ plane, with
		// radius.x along X and radius.y along Z.
		for ( int i = 0; i < (segments + 1); i++) {
			x = Mathf.Sin (Mathf.Deg2Rad * angle) * radius.x;
			z = Mathf.Cos (Mathf.Deg2Rad * angle) * radius.y;
			y = 0;
			points[i] = new Vector3 (x, y, z);
			angle += (360.0f / segments);
		}
		
		//Lines mesh.
		GameObject boundingLines;
		if( lineType == TypeLine.Strip ) {
			boundingLines = DrawStripLine(points, color, thickness, _meshLine);
		}else {
			if( points.Length * 2 >= 65535) {
				Debug.LogWarning("IPLinesPro-DrawCircle. This circle cannot be created using many segments. More than 65535 vertices are needed.");
				return null;
			}
			Vector3[] _points = new Vector3[(points.Length - 1) * 2];
			int _idx = 0;
			// Consecutive points are split into separate pairs for the line path, so each shared
			// point is written twice, one pair per segment.
			for( int i=0; i < (points.Length - 1);i++) {
				_points[_idx] = points[i];
				_points[_idx + 1] = points[i + 1];
				_idx += 2;
			}
			boundingLines = DrawLine(_points, color, thickness, _meshLine);
		}
		if( boundingLines != null ) {
			boundingLines.name = "Circle";
		}
		
		return boundingLines;
	}
	
	/// <summary>
	/// Gets the circle points.
	/// </summary>
	/// <returns>
	/// The circle points.
	/// </returns>
	/// <param name='segments'>
	/// Segments.
	/// </param>
	/// <param name='radius'>
	/// Radius.
	/// </param>
	public static Vector3[] GetCirclePoints(int segments, Vector2 radius) {
		//points.
		Vector3[] points = new Vector3[segments + 1];
		//x value
		float x;
		//y value
		float y;
		//z value
		float z = 0f;
		float angle = 0f;
		// This uses the same layout as DrawCircle: segments + 1 points in the XZ plane, with the
		// last point repeating the first.
		for ( int i = 0; i < (segments + 1); i++) {
			x = Mathf.Sin (Mathf.Deg2Rad * angle) * radius.x;
			z = Mathf.Cos (Mathf.Deg2Rad * angle) * radius.y;
			y = 0;
			points[i] = new Vector3 (x, y, z);
			angle += (360.0f / segments);
		}
		return points;
	}
	
	/// <summary>
	/// Wireframe the mesh of specified transform.
	/// </summary>
	/// <param name='myTransform'>
	/// Transform.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='thickness'>
	/// Thickness.
	/// </param>
	/// <param name='wireframedObject'>
	/// Wireframed GameObject.
	/// </param>
	/// <returns>
	/// GameObject of wireframed mesh.
	/// </returns>
	private static GameObject DrawWireFrame(Transform myTransform, Color color, float thickness, GameObject wireframedObject = null) {
		
		MeshFilter mf = myTransform.gameObject.GetComponent<MeshFilter>();
		SkinnedMeshRenderer smr = myTransform.gameObject.GetComponent<SkinnedMeshRenderer>();
		
		if (!mf && !smr) {
			return null;
		}
		
		Mesh mesh = null;
		if( mf ) {
			if( isInRuntime ) {
				// At runtime, .mesh returns this object's own mesh instance, not the shared asset.
				mesh = mf.mesh;
			}else {
				mesh = mf.sharedMesh;
			}
		}else if( smr ) {
			mesh = smr.sharedMesh;
		}
		
		// Each triangle has 3 edges of 2 points each, so triangles.Length / 3 * 6 equals
		// triangles.Length * 2.
		int vertCount = mesh.triangles.Length * 2;

		if( thickness != 1 ) {
			// Thick lines turn every point pair into a quad, which doubles the vertex count again.
			if( (vertCount * 2) > 65535) {
				Debug.LogWarning("IPLinesPro-WireFrame. The mesh " + myTransform.name + ", cannot be wireframed. More than 65535 vertices are needed.");
				Debug.Log("Original triangles Count: " + mesh.triangles.Length + " - Verts required wireframed mesh: " + (vertCount * 2));
				return null;
			}
		}else {
			if( vertCount > 65535) {
				Debug.LogWarning("IPLinesPro-WireFrame. The mesh " + myTransform.name + ", cannot be wireframed. More than 65535 vertices are needed.");
				Debug.Log("Original triangles Count: " + mesh.triangles.Length + " - Verts required wireframed mesh: " + (vertCount));
				return null;
			}
		}
		
		if( wireframedObject == null ) {
			wireframedObject = new GameObject();
			wireframedObject.name = "Wireframed Mesh";
			wireframedObject.AddComponent<MeshFilter>();
			wireframedObject.AddComponent<MeshRenderer>();
		}
		// The transform is reset before the mesh is built, because the quad corners go through
		// InverseTransformPoint. With an identity transform, the source mesh's local vertices pass
		// through unchanged.
		wireframedObject.transform.position = Vector3.zero;
		wireframedObject.transform.rotation = Quaternion.identity;
		wireframedObject.transform.localScale = Vector3.one;
		Vector3[] lineVerts = new Vector3[vertCount];
		int idx = 0;
		// Each triangle produces its three edges as separate pairs. Edges shared by two triangles
		// are emitted twice.
		for( int i =0; i < (mesh.triangles.Length);i+=3) {
			lineVerts[idx] = mesh.vertices[mesh.triangles[i]];
			lineVerts[idx + 1] = mesh.vertices[mesh.triangles[i + 1]];
			
			lineVerts[idx + 2] = mesh.vertices[mesh.triangles[i + 1]];
			lineVerts[idx + 3] = mesh.vertices[mesh.triangles[i + 2]];
			
			lineVerts[idx + 4] = mesh.vertices[mesh.triangles[i + 2]];
			lineVerts[idx + 5] = mesh.vertices[mesh.triangles[i]];
			
			idx += 6;
		}
		GameObject boundingLines = DrawLine(lineVerts, color, thickness, wireframedObject);
		
		if( boundingLines != null ) {
			wireframedObject = boundingLines;
			// Only after the mesh is built does the wireframe take the source's pose and scale, so
			// the local-space vertices line up with the model.
			wireframedObject.transform.position = myTransform.position;
			wireframedObject.transform.rotation = myTransform.rotation;
			wireframedObject.transform.localScale = myTransform.lossyScale;
			if( wireframedObject.transform.parent != myTransform.transform ) {
				wireframedObject.transform.parent = myTransform.transform;
			}
			return wireframedObject;
		}else {
			// A failed build leaves no empty object behind. DestroyImmediate is used outside
			// runtime.
			if( isInRuntime ) {
				Object.Destroy(wireframedObject);
			}else {
				Object.DestroyImmediate(wireframedObject);
			}
			return null;
		}
	}
	#endregion
	#region PointFrame functions
	//PointFrame functions:
	
	/// <summary>
	/// Pointframes the mesh.
	/// </summary>
	/// <param name='myTransform'>
	/// Transform.
	/// </param>
	/// <param name='poputatePoints'>
	/// Poputate points.
	/// </param>
	/// <param name='pointColor'>
	/// Point color.
	/// </param>
	/// <param name='wireframedObject'>
	/// Wireframed object. 
	/// </param>
	/// <returns>
	/// The frame.
	/// </returns>
	public static GameObject PointFrame(Transform myTransform, int poputatePoints, Color pointColor, GameObject wireframedObject = null) {
		
		MeshFilter mf = myTransform.gameObject.GetComponent<MeshFilter>();
		SkinnedMeshRenderer smr = myTransform.gameObject.GetComponent<SkinnedMeshRenderer>();
		
		if (!mf && !smr) {
			return null;
		}
		
		Mesh mesh = null;
		if( mf ) {
			if( isInRuntime ) {
				mesh = mf.mesh;
			}else {
				mesh = mf.sharedMesh;
			}
		}else if( smr ) {
			mesh = smr.sharedMesh;
		}

		// Subdivision works on a copy, so the source mesh is left unchanged.
		Mesh _pmesh = new Mesh();
		_pmesh.vertices = mesh.vertices;
		_pmesh.normals = mesh.normals;
		_pmesh.uv = mesh.uv;
		_pmesh.triangles = mesh.triangles;

		for( int i = 0; i < poputatePoints; i++ ) {
			IPMeshHelper.Subdivide(_pmesh);
		}
		
		int vertCount = _pmesh.vertices.Length;
		
		// Subdivision can increase the vertex count many times over, so the limit is checked only
		// after it has run.
		if( vertCount > 65535) {
			Debug.LogWarning("IPLinesPro-PointFrame. This mesh cannot be PointFramed at this subdivision. More than 65535 vertices are needed.");
			Debug.Log("Original verts Count: " + _pmesh.vertices.Length + " - Required pointframed mesh: " + vertCount);
			return null;
		}
		
		MeshFilter wireframeMesh;
		
		if( wireframedObject == null ) {
			wireframedObject = new GameObject();
			wireframedObject.name = "Pointframed Mesh";
			wireframedObject.transform.position = myTransform.position;
			wireframedObject.transform.rotation = myTransform.rotation;
			wireframedObject.transform.localScale = myTransform.lossyScale;
			wireframedObject.transform.parent = myTransform.transform;
			wireframeMesh = wireframedObject.AddComponent<MeshFilter>();
			wireframedObject.AddComponent<MeshRenderer>();
		}else {
			wireframeMesh = wireframedObject.GetComponent<MeshFilter>();
		}
		
		// Every vertex becomes its own point, so the index list is just 0..n-1.
		int[] tris = new int[vertCount];
		
		for (int i=0; i<vertCount;i++) {
			tris[i] = i;
		}
		
		Mesh m = new Mesh();
		m.vertices = _pmesh.vertices;
		m.uv = _pmesh.uv;
		m.SetIndices(tris, MeshTopology.Points, 0);
		
		m.RecalculateBounds();
		
		//Sets mesh and material:
		if( isInRuntime ) {
			wireframeMesh.mesh = m;
			wireframedObject.renderer.material = lineMaterial;
		}else {
			wireframeMesh.sharedMesh = m;
			wireframedObject.renderer.sharedMaterial = lineMaterial;
		}
		
		//Set Color:
		SetColor(wireframedObject, pointColor);
		
		return wireframedObject;
	}
	#endregion
}
