/*
 * Shows one pattern sprite at a given local position and reports whether a point falls inside its
 * tile.
 */
using UnityEngine;

public class CPatternItem : MonoBehaviour {
	public Sprite[] pPatternSprites;
	private int logicID = 0;
	void Start () {
		
		
	}
	
	void Update () {
		
	}
	
	public void Init(int patternID, Vector2 pos)
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = pPatternSprites[patternID];
		Vector3 tmp = gameObject.transform.localPosition;
		tmp.x = pos.x;
		tmp.y = pos.y;
		gameObject.transform.localPosition = tmp;
	}
	
	/// <summary>
	/// Inclusive test against a 1.6-unit square centred on the local position. For an item at
	/// (0,0), x and y between -0.8 and 0.8 count as a hit.
	/// </summary>
	public bool CheckTouch(Vector3 wp)
	{
		Vector3 tmp = gameObject.transform.localPosition;
		float x = tmp.x;
		float y = tmp.y;	
		float sx = 1.6f;
		float sy = 1.6f;
		
		if(wp.x >= x - sx * 0.5f && wp.x <= x + sx * 0.5f && wp.y <= y + sy * 0.5f && wp.y >= y - sy * 0.5f)
		{
			return true;
		}
			
		return false;
	}
}
