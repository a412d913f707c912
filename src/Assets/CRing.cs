/*
 * Activates only the parent matching the sprite id, sets the ring sprite and places it relative to
 * a 1.6-unit tile.
 */
using UnityEngine;

public class CRing : MonoBehaviour {

	public Sprite[] RingSprite;
	public GameObject[] Parents;

	private static float TILE_SIZE = 1.6f;

	void Start () {
		
		
	}
	
	void Update () {
		
		
	}
	
	private void HideParents()
	{
		for(int i=0;i<4;i++)
		{
			Parents[i].SetActive(false);
		}
	}
	private void SetParent(int parentID)
	{
		Parents[parentID].SetActive(true);
	}
	public void Init(int spriteID, Vector3 tilePos)
	{
		HideParents();
		SetParent(spriteID);

		Vector3 size = RingSprite[spriteID].bounds.size;
		Vector3 pos = gameObject.transform.localPosition;
		
		// Shifts by half of the sprite's excess over one tile; a 3.2-wide sprite moves 0.8 to the
		// right.
		pos.x = tilePos.x + (size.x - TILE_SIZE)*0.5f;
		
		pos.y = tilePos.y + (size.y - TILE_SIZE)*0.5f;
		pos.z = -0.89f;
		gameObject.transform.localPosition = pos;
		
		Sprite sprite = RingSprite[spriteID];
		gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
	}
	
}
