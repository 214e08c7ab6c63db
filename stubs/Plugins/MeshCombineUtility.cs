// Stands in for MeshCombineUtility, the Standard Assets script behind CombineChildren: it merges
// the given meshes into one, their vertices moved by each instance's matrix.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// Triangle strips are not made; the mesh is a plain triangle list either way.
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance c in combines)
		{
			if (c.mesh == null) continue;
			int b = vertices.Count;
			foreach (Vector3 v in c.mesh.vertices) vertices.Add(c.transform.MultiplyPoint(v));
			uv.AddRange(c.mesh.uv);
			foreach (int i in c.mesh.triangles) triangles.Add(b + i);
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
