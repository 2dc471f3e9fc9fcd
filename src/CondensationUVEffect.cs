/*
 * Maps each vertex's x and z to UVs, then every frame shifts the inner UVs by a fixed random
 * per-vertex offset scaled by displacement, and puts the base UVs back on destroy.
 */
using UnityEngine;

public class CondensationUVEffect : MonoBehaviour
{
	private Vector2[] uvs;
	private Vector2[] offsets;
	public float displacement = 0.01f;
	
	void Awake()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;   
		
		Vector3[] vertices = mesh.vertices;
		uvs = new Vector2[vertices.Length];
		
		for (int i = 0; i < uvs.Length; i++)
		{                   
			// An x of −5 maps to u 0 and an x of 5 maps to u 1, by scaling a tenth around 0.5.
			uvs[i] = new Vector2(vertices[i].x / 10 + 0.5f, vertices[i].z / 10 + 0.5f);
		}
		
		mesh.uv = uvs;
		
		offsets = new Vector2[uvs.Length];
		
		for (int i = 0; i < uvs.Length; i++) {
			// The offsets are drawn only once, so the distortion holds still for a given
			// displacement.
			offsets[i] = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		}
	}
	
	void Update()
	{
		Vector2[] newUVs = new Vector2[uvs.Length];
		
		for (int i = 0; i < uvs.Length; i++) {
			Vector2 uv = uvs[i];
			
			Vector2 o = offsets[i];
            o.Scale(new Vector2(displacement, displacement));
				
			// A UV component of exactly 0 or 1 marks a border vertex, and that vertex stays put.
			if (uv.x != 0 && uv.y != 0 && uv.x != 1 && uv.y != 1)
			{	
				newUVs[i] = uvs[i] + o;
			}
			else {
				newUVs[i] = uvs[i];
			}
		}
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;  
		
		mesh.uv = newUVs;
	}
	
	void OnDestroy()
	{
	
		Mesh mesh = GetComponent<MeshFilter>().mesh;   
	
		mesh.uv = uvs;
	}
	
}
