using UnityEngine;

/// <summary>
/// KeyAnim - the key that rises from the ice cube when it reaches the exit
/// </summary>
public class KeyAnim : MonoBehaviour 
{
	public float fSpeed 		= 3.0f;
	public float fTime 			= 1.0f;

	private float fActualTime 	= 0.0f;

	/// <summary>
	/// Shows the key at pos and starts the animation.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void Start( Vector3 pos )
	{
		gameObject.transform.localPosition = pos;
		fActualTime = 0.0f;
		gameObject.SetActive( true );
	}

	/// <summary>
	/// Update this instance - the key rises, then hides.
	/// </summary>
	void Update () 
	{
		fActualTime += Time.deltaTime;

		Vector3 p = gameObject.transform.localPosition;
		p.y += fSpeed * Time.deltaTime;
		gameObject.transform.localPosition = p;

		if( fActualTime >= fTime ) gameObject.SetActive( false );
	}
}
