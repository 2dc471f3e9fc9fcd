/*
 * Draws a connector from this object's local origin to a per-part location marker found by name: a
 * vertical half-drop, a horizontal run at half the marker's height, then a vertical segment down
 * or up to the marker, plus an end piece on the marker. Each segment and end piece is a prefab
 * instantiated as a child and kept in _parts, so the next SetActorPart call can destroy the whole
 * previous connector before drawing a new one.
 */
using UnityEngine;
using System.Collections;

public class ActorPartLineView : MonoBehaviour
{
	/// <summary>
	/// Holds every child created for the current connector, both lines and end pieces, so they can
	/// be removed together.
	/// </summary>
	ArrayList _parts = new ArrayList();

	public void SetActorPart(ActorPartVO actorPart)
	{
		GameObject locationObject = GameObject.Find("_Location" + actorPart.type);

		// Old parts are cleared even when no marker is found, so a part type without a "_Location"
		// object leaves no connector at all.
		foreach(GameObject part in _parts) Destroy(part);		
		_parts = new ArrayList();

		if(locationObject != null)
		{
			// The background layer is drawn in full, then the foreground layer, each with the same
			// geometry but a different asset.
			drawVHVLine(locationObject, ResourceNames.LINE_PART_BACKGROUND);
			drawEnd(locationObject, ResourceNames.LINE_END_BACKGROUND);
			drawVHVLine(locationObject, ResourceNames.LINE_PART_FOREGROUND);
			drawEnd(locationObject, ResourceNames.LINE_END_FOREGROUND);
		}
	}

	void drawEnd(GameObject target, string lineEndAssetName)
	{
		// The marker's world position is expressed in this object's local space, and z is
		// flattened so the piece sits in the UI plane.
		Vector3 end = transform.InverseTransformPoint(target.transform.position);
		end.z = 0;

		string lineEndResource = Singleton<ResourceManager>.Instance.GetResourceByName(lineEndAssetName);
		GameObject end01 = NGUITools.AddChild(gameObject, (GameObject)Resources.Load(lineEndResource, typeof(GameObject)));
		end01.transform.localPosition = end;

		_parts.Add(end01);
	}

    // Vertical to Horizontal to Vertical
    void drawVHVLine(GameObject target, string lineAssetName)
	{
		Vector3 start;
		Vector3 end;

		// The horizontal run sits halfway between the origin and the marker; for a marker at local
		// (200, -100), yDelta is -50, giving segments x=0 from -50 to 0, x=200 from -100 to -50,
		// and y=-50 from x 0 to 200.
		float yDelta = (transform.InverseTransformPoint(target.transform.position).y / 2);

        start = new Vector3(0, yDelta, 0);
        end = new Vector3(0, 0, 0);
		drawVerticalLine(start, end, lineAssetName);

		start = transform.InverseTransformPoint(target.transform.position);
		start.z = 0;
        end = new Vector3(start.x, yDelta, start.z);
		drawVerticalLine(start, end, lineAssetName);

		start = transform.InverseTransformPoint(target.transform.position);
		start.z = 0;
        start.y = yDelta;
        end = new Vector3(0, yDelta, 0);
		drawHorizontalLine(start, end, lineAssetName);
	}

	void drawHorizontalLine(Vector3 start, Vector3 end, string lineAssetName)
	{
		float lineStart = start.x;  
		float lineEnd =  end.x;  
		float y = start.y;

		string lineResource = Singleton<ResourceManager>.Instance.GetResourceByName(lineAssetName);
		GameObject line = NGUITools.AddChild(gameObject, (GameObject)Resources.Load(lineResource, typeof(GameObject)));
		UISprite lineSprite = line.GetComponent<UISprite>();

		// Orders the endpoints so lineStart holds the larger x, making the computed width
		// non-negative whatever the argument order.
		if (lineEnd > lineStart) 
		{  
			float swap = lineStart;  
			lineStart = lineEnd;  
			lineEnd = swap;  
		} 

		// Line thickness comes from the prefab sprite's width, read before it is resized.
		int size = lineSprite.width;

		// Length is the span plus one thickness so the segment overlaps half a thickness past each
		// end; span 200 with thickness 4 gives width 204 at x -2 and y+2 (size/2 is integer
		// division).
		lineSprite.SetDimensions((int)(lineStart - lineEnd + size), size);  
		line.transform.localPosition = new Vector3(lineEnd - size/2, y + size/2, 0);  

		_parts.Add(line);  
	}  

	void drawVerticalLine(Vector3 start, Vector3 end, string lineAssetName)
	{
		float lineStart = start.y;  
		float lineEnd =  end.y;  
		float x = start.x;

		string lineResource = Singleton<ResourceManager>.Instance.GetResourceByName(lineAssetName);
		
		GameObject line = NGUITools.AddChild(gameObject, (GameObject)Resources.Load(lineResource, typeof(GameObject)));
		UISprite lineSprite = line.GetComponent<UISprite>();

		// Orders the endpoints so lineStart holds the larger (upper) y; the sprite is then placed
		// from that top edge.
		if (lineEnd > lineStart) 
		{  
			float swap = lineStart;  
			lineStart = lineEnd;  
			lineEnd = swap;  
		} 

		int size = lineSprite.width;

		// From y -50 to 0 with thickness 4 this gives height 54 placed at (x-2, 2), again half a
		// thickness past each end.
		lineSprite.SetDimensions(size, (int)(lineStart - lineEnd + size));  
		line.transform.localPosition = new Vector3(x-size/2, lineStart + size/2, 0);  
		
		_parts.Add(line);  
	}  
}
