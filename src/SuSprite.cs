/*
 * Draws a sprite as one quad mesh. Initialise creates a new Mesh, attaches it to the MeshFilter,
 * turns off shadows, fills the vertices, UVs and colors from the public fields, then sets two
 * triangles. After changing origin, size, UVs or color, call UpdateMesh or the matching Update
 * method. These methods do nothing until Initialise has created the mesh.
 */
using UnityEngine;

[AddComponentMenu ("Su/Sprite")]
[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
public class SuSprite : MonoBehaviour
{
	public Vector2 origin;
	public Vector2 size;
	public Vector2 minUV;
	public Vector2 maxUV;
	public Color color;

	public MeshFilter meshFilter;
	public MeshRenderer meshRenderer;
	Mesh mesh;

	Vector3[] _positions = new Vector3[4];
	Vector2[] _uvs = new Vector2[4];
	Color[] _colors = new Color[4];

	void Start ()
	{
		Initialise();
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor. It gives a 1×1 white
	/// quad showing the whole texture.
	/// </summary>
	void Reset ()
	{
		origin = Vector2.zero;
		size = Vector2.one;
		minUV = Vector2.zero;
		maxUV = Vector2.one;
		color = Color.white;
		
		Initialise();
	}

	public void UpdateMesh()
	{
		UpdateMeshVertices();
		UpdateMeshUVs();
		UpdateMeshColors();
	}

	public void UpdateMeshVertices()
	{		
		if (mesh != null)
		{
			Vector2 halfSize = size * 0.5f;
			Vector3 o = origin;

						// The corners run top-left, top-right, bottom-right, bottom-left around
						// the center. The origin is subtracted, so an origin of (0.5, 0) moves the
						// quad 0.5 to the left.
						_positions [0] = new Vector3 (-halfSize.x, halfSize.y, 0.0f) - o;
						_positions [1] = new Vector3 (halfSize.x, halfSize.y, 0.0f) - o;
						_positions [2] = new Vector3 (halfSize.x, -halfSize.y, 0.0f) - o;
						_positions [3] = new Vector3 (-halfSize.x, -halfSize.y, 0.0f) - o;
						

			mesh.vertices = _positions;
			mesh.RecalculateBounds();
		}
	}

	public void UpdateMeshUVs()
	{
		if (mesh != null)
		{
						// The UV corners follow the same order as the vertices, so minUV maps to
						// the bottom-left and maxUV to the top-right.
						_uvs [0] = new Vector2 (minUV.x, maxUV.y);
						_uvs [1] = new Vector2 (maxUV.x, maxUV.y);
						_uvs [2] = new Vector2 (maxUV.x, minUV.y);
						_uvs [3] = new Vector2 (minUV.x, minUV.y);


			mesh.uv = _uvs;
		}
	}

	public void UpdateMeshColors()
	{
		if (mesh != null)
		{
						for (int i = 0; i < 4; ++i) {
								_colors [i] = color;
						}
			
						mesh.colors = _colors;
				}
	}
	
	public void Initialise()
	{
		mesh = new Mesh();
		
		meshFilter = gameObject.GetComponent<MeshFilter>();
		meshFilter.sharedMesh = mesh;
		
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.castShadows = false;
		meshRenderer.receiveShadows = false;
		
		mesh.Clear();

				// Triangles 0-1-2 and 0-2-3 split the quad along its top-left to bottom-right
				// diagonal.
				int[] tris = new int[6];
		tris[0] = 0;
		tris[1] = 1;
		tris[2] = 2;
		
		tris[3] = 0;
		tris[4] = 2;
		tris[5] = 3;

		UpdateMesh();

		// Triangles are assigned after UpdateMesh has set the four vertices, because Unity rejects
		// triangle indices beyond the current vertex count.
		mesh.triangles = tris;
	}
}
