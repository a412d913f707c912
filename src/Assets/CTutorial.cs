/*
 * Shows tutorial hints. SetFinger loops a finger along one direction, and SetArrow points an
 * arrow. Show and Hide move the whole object to the origin or to (100,100).
 */
using UnityEngine;

public class CTutorial : MonoBehaviour {
	private bool isAnim = false;
	public GameObject finger;
	public GameObject arrow;
	
	private Vector3 restFinger;
	
	private int iDirect = 0;
	private float fActualTrans = 0.0f;
	private float fTransEnd = 2.0f;
	private float fTransSpeed = 2.0f;
	
	void Start () {
		
		
	}
	
	void Update () {
		if(isAnim) Anim();
	}
	
	/// <summary>
	/// The offset grows by 2 units per second and wraps to 0 at 2, so each sweep lasts 1 s.
	/// Directions 0 to 3 move right, down, left and up, and any other value leaves the finger at
	/// rest.
	/// </summary>
	private void Anim()
	{
		fActualTrans += fTransSpeed * Time.deltaTime;
		if(fActualTrans >= fTransEnd)
		{
			fActualTrans = 0.0f;
		}
		
		float tx = 0.0f;
		float ty = 0.0f;
		Vector3 pos = restFinger;
		switch(iDirect)
		{
		case 0:
			tx = fActualTrans;
			ty = 0.0f;
			break;
		case 1:
			tx = 0.0f;
			ty = -fActualTrans;
			break;
		case 2:
			tx = -fActualTrans;
			ty = 0.0f;
			break;
		case 3:
			tx = 0.0f;
			ty = fActualTrans;
			break;
		}
		
		pos.x += tx;
		pos.y += ty;
		
		finger.transform.localPosition = pos;
		
	}
	
	public void SetFinger(Vector3 pos, int direct)
	{
		finger.SetActive(true);
		finger.transform.localPosition = pos;
		
		restFinger = pos;
		
		fActualTrans = 0.0f;
		
		iDirect = direct;
		
		isAnim = true;
	}
	/// <summary>
	/// Rotations match the finger directions: 0 is 0°, 1 is -90°, 2 is 180° and 3 is 90°. Any other
	/// value keeps the current rotation.
	/// </summary>
	public void SetArrow(Vector3 pos, int direct)
	{
		arrow.SetActive(true);
		arrow.transform.localPosition = pos;
		Quaternion q = arrow.transform.localRotation;
		switch(direct)
		{
		case 0:
			q.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			break;
		case 1:
			q.eulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
			break;
		case 2:
			q.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
			break;
		case 3:
			q.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
			break;
		}
		arrow.transform.localRotation = q;
	}
	
	public void HideItems()
	{
		finger.SetActive(false);
		arrow.SetActive(false);
	}
	
	public void Init(Vector3 pos, int direct)
	{
	}
	
	public void Show()
	{
		Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
		gameObject.transform.localPosition = pos;
	}
	public void Hide()
	{
		Vector3 pos = new Vector3(100.0f, 100.0f, 0.0f);
		gameObject.transform.localPosition = pos;
	}
}
