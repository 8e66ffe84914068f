/*
 * Splits each triangle of a mesh into four in place, adding a vertex at each edge's midpoint, and
 * Midpoint shares one new vertex per edge through a dictionary filled across all triangles.
 * Normals and UVs are averaged only when their counts equal the vertex count; otherwise they are
 * not written back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mesh helper for IPLinesPro.PointFrame: Subdivide splits every triangle into four through the
/// midpoints of its edges, so each pass adds one vertex per edge.
/// </summary>
public static class IPMeshHelper {

	public static void Subdivide(Mesh mesh) {
		List<Vector3> vertices = new List<Vector3>(mesh.vertices);
		List<Vector3> normals = new List<Vector3>(mesh.normals);
		List<Vector2> uvs = new List<Vector2>(mesh.uv);
		bool hasNormals = normals.Count == vertices.Count;
		bool hasUvs = uvs.Count == vertices.Count;
		Dictionary<long, int> midpoints = new Dictionary<long, int>();
		int[] triangles = mesh.triangles;
		List<int> result = new List<int>();

		for (int i = 0; i < triangles.Length; i += 3) {
			int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
			int ab = Midpoint(a, b, vertices, normals, uvs, hasNormals, hasUvs, midpoints);
			int bc = Midpoint(b, c, vertices, normals, uvs, hasNormals, hasUvs, midpoints);
			int ca = Midpoint(c, a, vertices, normals, uvs, hasNormals, hasUvs, midpoints);
			// Three corner triangles plus the middle one (ab, bc, ca), each keeping the winding
			// order of the original triangle.
			result.AddRange(new int[] { a, ab, ca, ab, b, bc, ca, bc, c, ab, bc, ca });
		}

		mesh.vertices = vertices.ToArray();
		if (hasNormals) mesh.normals = normals.ToArray();
		if (hasUvs) mesh.uv = uvs.ToArray();
		mesh.triangles = result.ToArray();
	}

	// An edge shared by two triangles gets one midpoint.
	private static int Midpoint(int a, int b, List<Vector3> vertices, List<Vector3> normals, List<Vector2> uvs,
				bool hasNormals, bool hasUvs, Dictionary<long, int> midpoints) {
		// Smaller index in the high 32 bits, so edges (5,2) and (2,5) both give the key (2 << 32)
		// + 5.
		long key = a < b ? ((long)a << 32) + b : ((long)b << 32) + a;
		int index;
		if (midpoints.TryGetValue(key, out index)) {
			return index;
		}
		index = vertices.Count;
		vertices.Add((vertices[a] + vertices[b]) * 0.5f);
		if (hasNormals) normals.Add(((normals[a] + normals[b]) * 0.5f).normalized);
		if (hasUvs) uvs.Add((uvs[a] + uvs[b]) * 0.5f);
		midpoints[key] = index;
		return index;
	}
}
