/*
 * Displays one frame by giving it and its shadow object the sprites at the same index, then moving
 * it to a local x, y position while keeping z.
 */
using UnityEngine;

public class CFrameItem : MonoBehaviour
{
	public Sprite[] pFrameSprites;
	public Sprite[] Shadow;
	public GameObject ShadowObject;


	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Init( int frameID, Vector2 pos )
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = pFrameSprites[ frameID ];
		// frameID must be a valid index in both pFrameSprites and Shadow, since the two arrays are
		// read in parallel.
		ShadowObject.GetComponent<SpriteRenderer>().sprite = Shadow[ frameID ];

		Vector3 p = gameObject.transform.localPosition;
		p.x = pos.x;
		p.y = pos.y;
		gameObject.transform.localPosition = p;
	}
}
