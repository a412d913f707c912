/*
 * Drives the level-select screen. Show picks the page holding the current level, fills up to 12
 * icons per page from CGame, and starts a slide-in of the icon container. While no slide is
 * running, Update turns each tap into the back, previous-page or next-page action. BackToMain and
 * PlayLevel start a slide-out, and when it finishes Anim either returns to the main menu or starts
 * the stored level. The flags isAnim and iDirect and the angle fAngle are shared by all of these
 * methods, and together they decide what happens each frame.
 */
using UnityEngine;

using System;
using UnityEngine.UI;


public class CLevelMenu : MonoBehaviour {
	private static int BUTTON_MENU = 0;
	private static int BUTTON_LEFT = 1;
	private static int BUTTON_RIGHT = 2;
	private static int ICON_SELECTED = 5;
	
	public AudioClip click;
	/// <summary>
	/// Angular speed in degrees per second, so a full 90-degree slide takes 0.75 s.
	/// </summary>
	private float fSpeed = 120.0f;
	/// <summary>
	/// Selects the Anim branch: 0 slides in, 1 slides out to the main menu, and 2 slides out and
	/// then plays iLevelID. The value -1 matches no branch.
	/// </summary>
	private int iDirect = -1;

	/// <summary>
	/// Horizontal offset of the icon container when fAngle is 0. At 90 degrees the container sits
	/// at x = 0.
	/// </summary>
	private float fPosX = 16.0f;
	private bool isSetAspect = false;
	
	private bool isAnim = false;
	
	private float fButtonMenuY;
	private float fBackY = 8.0f;
	
	private float fIconY;
	private float fAngle;

	private int iLevelID = 1;
	
	private float DegToRad(float deg)
	{
		float pi = 3.1415926535f;
		
		return (pi/180)*deg;
	}
	
	void SfxPlay()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		if (go.GetComponent<CGame>().GetSoundActive() && !GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().clip = click;
			GetComponent<AudioSource>().Play();
		}
	}
	
	void Start () {
		
		
	}

	/// <summary>
	/// Taps are read only while no slide is running, so no button can fire in the middle of an
	/// animation.
	/// </summary>
	void Update () {
		if(isAnim) Anim();
		else
			if (Input.GetMouseButtonUp(0))
			{
				CheckMenu(Input.mousePosition);
			}
	}
	
	public void BackToMain()
	{
		isAnim = true;
		fAngle = 90.0f;
		iDirect = 1;
	}

	/// <summary>
	/// Maps the screen point to world space through cam and compares the collider found there with
	/// the menu, left and right entries of pColliders. That array therefore needs at least three
	/// elements.
	/// </summary>
	private void CheckMenu(Vector3 touchPosition)
	{
		Vector3 wp = cam.ScreenToWorldPoint(touchPosition);
        Vector2 touchPos = new Vector2 (wp.x, wp.y);
		for(int i=0;i<pColliders.Length;i++)
		{
	    	if(pColliders[BUTTON_MENU] == Physics2D.OverlapPoint (touchPos))
	    	{
	    		BackToMain();
				SfxPlay();
	    		break;
	    	}
	    	else
	    	if(pColliders[BUTTON_LEFT] == Physics2D.OverlapPoint (touchPos))
	    	{
				SfxPlay();
	    		MoveLeft();
	    		break;
	    	}
	    	else
	    	if(pColliders[BUTTON_RIGHT] == Physics2D.OverlapPoint (touchPos))
	    	{
				SfxPlay();
	    		MoveRight();
	    		break;
	    	}
		}
	}

	/// <summary>
	/// Steps one page back, wrapping to the last page. With 30 levels, maxPage is 29/12 = 2, so
	/// going back from page 0 lands on page 2.
	/// </summary>
	private void MoveLeft()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		int maxLevels = go.GetComponent<CGame>().GetMaxLevel();

		iPage--;
		int maxPage = (maxLevels - 1) / 12;
		if(iPage < 0) iPage = maxPage;
		
		SetLevelIcons();
	}

	/// <summary>
	/// Steps one page forward, wrapping from past maxPage back to page 0, then refills the icons.
	/// </summary>
	private void MoveRight()
	{
		iPage++;
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		int maxLevels = go.GetComponent<CGame>().GetMaxLevel();

		int maxPage = (maxLevels - 1) / 12;
		if(iPage > maxPage) iPage = 0;
		
		SetLevelIcons();
	}

	
	/// <summary>
	/// Moves fAngle toward the target of the current branch and clamps it. On reaching 0 in branch
	/// 1 it calls ShowMainMenu, and in branch 2 it calls Play. The container position is then
	/// written from the clamped angle in the same frame.
	/// </summary>
	private void Anim()
	{
		switch (iDirect)
		{
		case 0:
			fAngle += fSpeed * Time.deltaTime;
			if(fAngle >= 90.0f)
			{
				fAngle = 90.0f;
				isAnim = false;
			}
			break;
		case 1:
			fAngle -= fSpeed * Time.deltaTime;
			if(fAngle <= 0.0f) 
			{
				fAngle = 0.0f;
				isAnim = false;
				GameObject go = GameObject.FindGameObjectWithTag("Game");
				go.GetComponent<CGame>().ShowMainMenu();
			}
			break;
		case 2:
			fAngle -= fSpeed * Time.deltaTime;
			if(fAngle <= 0.0f) 
			{
				fAngle = 0.0f;
				isAnim = false;
				GameObject go = GameObject.FindGameObjectWithTag("Game");
				go.GetComponent<CGame>().Play(iLevelID);
			}
			break;
		}
		
		// x = fPosX(1 - sin angle). At 30 degrees sin is 0.5, so x = 8, and at 90 degrees x = 0.
		float sinv = (float)Math.Sin(DegToRad(fAngle));
		Vector3 pos = pIcons.transform.localPosition;
		pos.x = fPosX - fPosX * sinv;
		pos.y = fIconY;
		pIcons.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Runs only once per component because of isSetAspect. The fIconY set here is the y value that
	/// Anim writes every frame.
	/// </summary>
	private void SetAspect()
	{
		if(!isSetAspect)
		{
			float fHeight = Screen.height;
			float fWidth = Screen.width;

			float fAspect = fWidth/fHeight;
			
			fIconY = 1.4f;
			
			
			isSetAspect = true;

			if(fAspect < 0.58f)
			{
				fButtonMenuY += 1.76f;
			}
			else
			if(fAspect > 0.7f)
			{
				fButtonMenuY += 0.68f;
			}
		}
	}

	public void Show()
	{
		SetAspect();
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		iLevelID = go.GetComponent<CGame>().GetActualLevelID();
		
		// Opens on the page holding the current level, so level 13 gives page 1. A level id of -11
		// or lower would give a negative page, which the clamp turns into 0.
		iPage = (iLevelID - 1)/12;
		if(iPage < 0) iPage = 0;

		fAngle = 0.0f;
		iDirect = 0;
		isAnim = true;

		Vector3 pos = pIcons.transform.localPosition;
		pos.x = fPosX;
		pIcons.transform.localPosition = pos;
		// Re-arms PlayLevel, which locks itself after the first pick.
		isSelected = false;
		SetLevelIcons();
	}

	private bool isSelected = false;
	/// <summary>
	/// Accepts only the first pick after Show. It stores the level in CGame and starts branch 2
	/// from 90 degrees, which calls Play when the angle reaches 0.
	/// </summary>
	public void PlayLevel(int levelID)
	{
		if(!isSelected)
		{
			isSelected = true;
			iLevelID = levelID;
			
			GameObject go = GameObject.FindGameObjectWithTag("Game");
			go.GetComponent<CGame>().SetActualLevelID(iLevelID);

			isAnim = true;
			fAngle = 90.0f;
			iDirect = 2;
		}
	}

	/// <summary>
	/// Fills the slots for the current page the same way SetLevelIcons does, but without the stars
	/// adjustment for level 1.
	/// </summary>
	public void SetIconState()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		int maxLevels = go.GetComponent<CGame>().GetMaxLevel();
		
		int startIcon = iPage * 12;

		int levelID = 0;
		int moves = 0;
		int stars = 0;
		for(int i=0;i<pLevelIcons.Length;i++)
		{
			levelID = i + startIcon + 1;
			if(levelID <= maxLevels)
			{
				pLevelIcons[i].SetActive(true);
				moves = go.GetComponent<CGame>().GetMoves(levelID);
				stars = moves;
				pLevelIcons[i].GetComponent<CLevelIcon>().Init(levelID, moves, stars, cam);
			}
			else
			{
				pLevelIcons[i].SetActive(false);
			}
		}
		
	}

	public GameObject pIcons;
	private int iPage;
	
	public Camera cam;

	public Collider2D[] pColliders;
	public GameObject[] pLevelIcons;
	
	/// <summary>
	/// Slot i on page p shows level p*12 + i + 1, so page 1 slot 0 is level 13. Slots beyond
	/// GetMaxLevel are deactivated. Stars start out equal to the moves value that CGame returns.
	/// </summary>
	private void SetLevelIcons()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		int maxLevels = go.GetComponent<CGame>().GetMaxLevel();
		
		int startIcon = iPage * 12;

		int levelID = 0;
		int moves = 0;
		int stars = 0;
		for(int i=0;i<pLevelIcons.Length;i++)
		{
			levelID = i + startIcon + 1;
			if(levelID <= maxLevels)
			{
				pLevelIcons[i].SetActive(true);
				moves = go.GetComponent<CGame>().GetMoves(levelID);
				stars = moves;
				// Level 1 with a moves value of -1 is given stars 0, while moves stays -1.
				if(levelID == 1 && stars == -1)
				{
					Debug.Log("level 0 = " + stars);
					stars = 0;
				}
				
				pLevelIcons[i].GetComponent<CLevelIcon>().Init(levelID, moves, stars, cam);
			}
			else
			{
				pLevelIcons[i].SetActive(false);
			}
		}
	}
}
