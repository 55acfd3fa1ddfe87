/// <summary>
/// 五角星百分比
/// </summary>
using UnityEngine;

public class PentagonPersent : MonoBehaviour 
{
	public const int SIZE = 5;

	public Material wbx;
	/// <summary>
	/// Local positions of the child transforms Vertex1 to Vertex5, read once on the first
	/// SetPersent call and used as the full-size corners.
	/// </summary>
	private Vector3[] vertexList;
	
	void Awake()
	{
		gameObject.AddComponent<MeshFilter>();
		gameObject.AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// persentList needs at least SIZE entries; each one scales its corner toward the local origin,
	/// so 0.5 puts that corner halfway in.
	/// </summary>
	public void SetPersent(float[] persentList)
	{
		if (vertexList == null)
		{
			vertexList = new Vector3[SIZE];
			for (int i = 0;i < SIZE;++i)
			{
				Transform trans = transform.Find(string.Concat("Vertex", (i + 1)));
				vertexList[i] = trans.localPosition;
			}
		}

		Vector3[] vertices = new Vector3[SIZE];
		for (int i = 0;i < SIZE;i++)
		{
			vertices[i] = vertexList[i] * persentList[i];
		}

		Vector3 z_neg = new Vector3(0,0,-1);
		Vector3[] normals = new Vector3[]{z_neg,z_neg,z_neg,z_neg,z_neg};
		
		// Three triangles fanned out from vertex 0 cover the whole pentagon.
		int[] triangles = new int[]{0,1,2,
									0,2,3,
									0,3,4};

		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.normals = normals;

		renderer.material = wbx;
	}
}
