/*
 * Merges the meshes of child renderers into one mesh per material when the scene starts, then
 * hides the source renderers. Child mesh filters are grouped by shared material in a hashtable,
 * and each group goes to MeshCombineUtility.Combine. With exactly one material, the result goes on
 * this object's own filter and renderer. With several, each material gets a new child object. If
 * no child qualifies, nothing is created.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
  	
	/// <summary>
	/// Passed unchanged to every MeshCombineUtility.Combine call below.
	/// </summary>
	public bool generateTriangleStrips = true;
	
	void Start () { 

		// GetComponentsInChildren also returns this object's own MeshFilter, so a mesh on this
		// object is combined too.
		Component[] filters  = GetComponentsInChildren( typeof( MeshFilter) );
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		System.Collections.Hashtable materialToMesh = new System.Collections.Hashtable();
		
		for (int i=0;i<filters.Length;i++) {
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance mi = new MeshCombineUtility.MeshInstance ();
			mi.mesh = filter.sharedMesh;
			
			if (curRenderer != null && curRenderer.enabled && mi.mesh != null) {
				// Maps child vertices into this object's local space. For example, with this
				// object at world (2,0,0) and a child at (5,0,0), both unrotated and unscaled, the
				// child's vertices shift by (3,0,0).
				mi.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials = curRenderer.sharedMaterials;
				for (int  m=0;m < materials.Length;m++) {
					// Materials beyond the submesh count reuse the last submesh. For example,
					// three materials on a two-submesh mesh give indices 0, 1, 1.
					mi.subMeshIndex = System.Math.Min(m, mi.mesh.subMeshCount - 1);
					// A missing key yields null, so the first child using a material creates its
					// list. Children sharing one Material asset land in the same group.
					ArrayList  combines = (ArrayList)materialToMesh[materials[m]];
					if (combines != null) {
						combines.Add (mi);
					} else {
						combines = new ArrayList();
						combines.Add (mi);
						materialToMesh.Add (materials[m], combines);
					}
				}
				
				// Only renderers whose meshes were queued are hidden; skipped filters keep their
				// renderer state.
				curRenderer.enabled = false;
			}
		}
		
		foreach( System.Collections.DictionaryEntry de in materialToMesh) {
			ArrayList elementsList = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] elements = (MeshCombineUtility.MeshInstance[])elementsList.ToArray( typeof( MeshCombineUtility.MeshInstance));
			
			// The count is fixed before this loop, so for a single material the mesh goes on this
			// object itself rather than on a new child.
			if (materialToMesh.Count == 1) {
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
				
				MeshFilter filter = (MeshFilter) GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine( elements, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				// Needed because the loop above disables this renderer when this object has its
				// own mesh filter.
				renderer.enabled = true;
			}
			else {
				// The identity local transform keeps vertices that are already in this object's
				// space in place.
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter) go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine( elements, generateTriangleStrips);
			}
        }
	}
} 
