using UnityEngine;

public class Lightning : MonoBehaviour  {

	private LineRenderer _line;

	public Vector3 start;
	public Vector3 end;
	public int segments;

	public float range;

	public float startWidth;
	public float endWidth;


	public Lightning()
	{
		
	}

	void Start()
	{
		_line = this.gameObject.AddComponent<LineRenderer>();
		_line.SetVertexCount(segments);
		// Color takes values from 0 to 1, so 255 comes out as plain white.
		_line.SetColors(new Color(255f, 255f, 255f),new Color(255f, 255f, 255f));
		_line.material = (Material)Resources.Load("Materials/LightningMat", typeof(Material));

 
		_line.useWorldSpace = false;
		_line.castShadows = false;
		_line.useLightProbes = false;

		_line.SetWidth(startWidth, endWidth);
	}

	void Update () {


		for (int i = 1; i < segments-1; i++) {
			
			// Inner points sit at i/(segments-1) along the line and then jitter by up to ±range in x
			// and y every frame. The end points stay fixed.
			Vector3 innerpoint = Vector3.Lerp(start, end, (float)i/(segments-1));
		
			innerpoint.x = innerpoint.x + Random.Range(-range, range);
			innerpoint.y = innerpoint.y + Random.Range(-range, range);
			
			_line.SetPosition(i, innerpoint);
		}
		
		_line.SetPosition(0, start);
		_line.SetPosition(segments-1, end);



	}

	public void DestroyAfter(float time)
	{
		this.Invoke("_DoDestroy", time);
	}

	private void _DoDestroy()
	{
		GameObject.Destroy(this.gameObject);
	}
	
	
}
