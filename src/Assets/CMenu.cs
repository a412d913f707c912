/*
 * Runs the main menu. Start records each item's resting x, Show runs a staggered slide-in of the
 * items, and CheckMenu reacts to taps on item colliders. The play button starts a staggered
 * slide-out, and executeCMD then opens the level menu. Other buttons toggle sound or open external
 * pages. SetAdsFlag and InitCB set up a bottom banner through Google Mobile Ads and an
 * interstitial component on the Game-tagged object.
 */
using UnityEngine;

using System;
using GoogleMobileAds.Api;

public class CMenu : MonoBehaviour {
	private ChartboostRun CBRun;
	static int BUTTON_PLAY = 0;
	static int BUTTON_MSX = 1;
	static int BUTTON_MG = 2;
	static int BUTTON_FB = 3;
	static int BUTTON_MP1 = 4;
	static int BUTTON_MP2 = 5;
	static int BUTTON_MP3 = 6;

	private bool isAnim = false;
	private float fAngle = 0.0f;
	/// <summary>
	/// At angle 0 an item sits fPosX to the right of its start x, and at 90 degrees it sits on its
	/// start x.
	/// </summary>
	public float fPosX = 26.0f;
	private float fSpeed = 120.0f;
	private int iDirect = -1;
	private int iActualCMD = -1;
	public bool isAds = true;
	/// <summary>
	/// Degrees of lag between neighbouring items, which makes them move one after another.
	/// </summary>
	private float fAngleStep = 10.0f;
	
	
	public GameObject mg;
	
	private float DegToRad(float deg)
	{
		float pi = 3.1415926535f;
		
		return (pi/180)*deg;
	}
	
	/// <summary>
	/// Creates a standard-size banner docked at the bottom of the screen and requests an ad for it.
	/// </summary>
	public void InitADMob()
	{
		Debug.Log("init admob");
        Debug.Log("admob banner");
        BannerView bv = new BannerView(
	        "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX",
            AdSize.Banner,
            AdPosition.Bottom);
        AdRequest ar = new AdRequest.Builder().Build();
        bv.LoadAd(ar);
	}
	
	/// <summary>
	/// When a Game-tagged object exists, gets and initialises its interstitial component, then
	/// shows an interstitial. ShowAds does nothing if CBRun was never set.
	/// </summary>
	public void InitCB()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		if(go)
		{
			CBRun = go.GetComponent<ChartboostRun>();
			CBRun.Init();
			Debug.Log("**************** init cb");
		}
		ShowAds();
	}
	
	public void ShowAds()
	{
		if(CBRun)
		{
			CBRun.ShowInterstitial();
			Debug.Log("***************** show ads");
		}
	}
	
	public void ShowMoreGames()
	{
		mg.SetActive(true);
		mg.GetComponent<CMoreGames>().Init();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only a true flag triggers ad setup; false just stores the flag. CheckMenu reads this flag to
	/// decide whether the three extra link buttons respond.
	/// </summary>
	public void SetAdsFlag(bool flag)
	{
		isAds = flag;
		if(isAds)
		{
			InitCB();
			InitADMob();
		}
	}
	
 	public GameObject[] pMenuItem;
	private float[] pMenuItemStartX;
	
    /// <summary>
    /// Records each item's resting x, which Anim offsets from, so this must run before any
    /// animation.
    /// </summary>
    void Start()
    {
		pMenuItemStartX = new float[pMenuItem.Length];
		for(int i=0;i<pMenuItem.Length;i++)
		{
			Vector3 pos = pMenuItem[i].transform.localPosition;
			pMenuItemStartX[i] = pos.x;
		}
    }
	
	void Update ()
	{
		if(isAnim) Anim();
		else
			if (Input.GetMouseButtonUp(0))
			{
				CheckMenu(Input.mousePosition);
			}
	}
	
	public void InitLevelsIcon(int levels)
	{
	}
	
	private void AnimLevelIcon(float angle, int direct)
	{
	}
	
	public void StartAnim()
	{
		isAnim = true;
		fAngle = 0.0f;
		iDirect = 0;
	}
	
	public AudioClip click;
	void SfxPlay()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		if (go.GetComponent<CGame>().GetSoundActive() && !GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().clip = click;
			GetComponent<AudioSource>().Play();
		}
	}
	
    void Anim()
    {
		switch(iDirect)
		{
		// Slide-in: item i uses fAngle - 10i. Items that have not started yet have a negative
		// angle and are held at start + fPosX. The branch ends when no item is inside 0..90; with
		// 7 items that happens once fAngle passes 150. Every item then snaps to its start x.
		case 0:
			fAngle += fSpeed * Time.deltaTime;
			
			AnimLevelIcon(fAngle, iDirect);
			
			isAnim = false;
			for(int i=0;i<pMenuItem.Length;i++)
			{
				float ang = fAngle - i * fAngleStep;
				if(ang >= 0.0f && ang <= 90.0f) 
				{
					isAnim = true;
					float sinv = (float)Math.Sin(DegToRad(ang));
					Vector3 pos = pMenuItem[i].transform.localPosition;
					pos.x = pMenuItemStartX[i] + fPosX - fPosX * sinv;
					pMenuItem[i].transform.localPosition = pos;
				}
				else
				if(ang < 0.0f)
				{
					Vector3 pos = pMenuItem[i].transform.localPosition;
					pos.x = pMenuItemStartX[i] + fPosX;
					pMenuItem[i].transform.localPosition = pos;
				}
				
			}
			if(!isAnim)
			{
				fAngle = 90.0f;
				isAnim = false;
				for(int i=0;i<pMenuItem.Length;i++)
				{
					Vector3 pos = pMenuItem[i].transform.localPosition;
					pos.x = pMenuItemStartX[i];
					pMenuItem[i].transform.localPosition = pos;
				}
			}
			break;
		// Slide-out: item i uses fAngle + 10(n - i - 1), so the last item leaves first and item 0
		// leaves last. Once no item is inside 0..90, the queued command runs.
		case 1:			
			fAngle -= fSpeed * Time.deltaTime;
			

			AnimLevelIcon(fAngle, iDirect);
			
			isAnim = false;
			for(int i=0;i<pMenuItem.Length;i++)
			{
				float ang = fAngle + (pMenuItem.Length - i - 1) * fAngleStep;
				if(ang >= 0.0f && ang <= 90.0f) 
				{
					isAnim = true;
					float sinv = (float)Math.Sin(DegToRad(ang));
					Vector3 pos = pMenuItem[i].transform.localPosition;
					pos.x = pMenuItemStartX[i] + fPosX - fPosX * sinv;
					pMenuItem[i].transform.localPosition = pos;
				}
			}
			if(!isAnim)
			{
				fAngle = 0.0f;
				isAnim = false;
				executeCMD();
			}
			break;
		}
    }

	/// <summary>
	/// Restarts the slide-in and shows an interstitial only when no slide is running. SetState(0)
	/// is sent to the game either way.
	/// </summary>
	public void Show()
	{
		if(!isAnim) 
		{
			isAnim = true;
			fAngle = 0.0f;
			iDirect = 0;
			iActualCMD = -1;
		
			ShowAds();
		}
		
		pGame.GetComponent<CGame>().SetState(0);
	}
	
	public GameObject pGame;
	
	/// <summary>
	/// Commands 0 and 1 both open the level menu, and any other value does nothing. The command is
	/// cleared afterwards so it cannot run twice.
	/// </summary>
	private void executeCMD()
	{
		switch(iActualCMD)
		{
		case 0:
	    	pGame.GetComponent<CGame>().ShowLevelMenu();
			break;
		case 1:
			pGame.GetComponent<CGame>().ShowLevelMenu();
			break;
		}
		iActualCMD = -1;
		isAnim = false;
	}
	
	public Sprite[] pSoundSprite;

	/// <summary>
	/// Uses sprite 0 while sound is active and sprite 1 otherwise, so pSoundSprite needs two
	/// entries.
	/// </summary>
	public void SetMsxButton()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Game");
		if(go.GetComponent<CGame>().GetSoundActive())
		{
			pMenuItem[BUTTON_MSX].GetComponent<SpriteRenderer>().sprite = pSoundSprite[0];
		}
		else
		{
			pMenuItem[BUTTON_MSX].GetComponent<SpriteRenderer>().sprite = pSoundSprite[1];
		}
	}
	
	public Camera cam;
	
	public Collider2D[] pMenuItemCollider;

	/// <summary>
	/// Compares the collider at the tapped world point with the item colliders in index order. Play
	/// queues command 1 and starts the slide-out from 90 degrees. Sound calls StopMsx and then
	/// refreshes the button sprite. The remaining buttons open external pages.
	/// </summary>
	private void CheckMenu(Vector3 touchPosition)
	{
		Vector3 wp = cam.ScreenToWorldPoint(touchPosition);
        Vector2 touchPos = new Vector2 (wp.x, wp.y);
		for(int i=0;i<pMenuItemCollider.Length;i++)
		{
	    	if(pMenuItemCollider[BUTTON_PLAY] == Physics2D.OverlapPoint (touchPos))
	    	{
				SfxPlay();
				isAnim = true;
				fAngle = 90.0f;
				iDirect = 1;
				iActualCMD = 1;
	    		break;
	    	}
	    	else
	    	if(pMenuItemCollider[BUTTON_MSX] == Physics2D.OverlapPoint (touchPos))
	    	{
				SfxPlay();
				GameObject go = GameObject.FindGameObjectWithTag("Game");
				go.GetComponent<CGame>().StopMsx();
	    		SetMsxButton();
	    		break;
	    	}
	    	else
	    	if(pMenuItemCollider[BUTTON_MG] == Physics2D.OverlapPoint (touchPos))
	    	{
				SfxPlay();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.montezumapuzzle");
				break;
	    	}

	    	if(pMenuItemCollider[BUTTON_FB] == Physics2D.OverlapPoint (touchPos))
	    	{
				SfxPlay();
	    		Application.OpenURL("https://www.facebook.com/pages/StudioPage/000000000000000?fref=ts");
	    		break;
	    	}

	    	// Indices 4 to 6 are tested only when ads are on. With ads off, the collider array is
	    	// read only up to index 3.
	    	if(isAds)
	    	{
	    		if(pMenuItemCollider[BUTTON_MP1] == Physics2D.OverlapPoint (touchPos))
	    		{
					SfxPlay();
	    			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.montezumapuzzle");
	    			break;
	    		}

	    		if(pMenuItemCollider[BUTTON_MP2] == Physics2D.OverlapPoint (touchPos))
	    		{
					SfxPlay();
	    			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.montezumapuzzle2");
	    			break;
	    		}

	    		if(pMenuItemCollider[BUTTON_MP3] == Physics2D.OverlapPoint (touchPos))
	    		{
					SfxPlay();
	    			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.montezumapuzzle3");
	    			break;
	    		}
	    		
	    	}
		}
	}
}
