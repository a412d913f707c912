/*
 * Runs a scrollable list of icon entries with a banner and a back area. Init builds the list once:
 * it creates one prefab instance per icon under pItems, hands each a name, price, link, icon and
 * one of two alternating backgrounds, then positions pItems and the back button for the screen
 * aspect. Update tracks the mouse each frame. A press checks the back area, a vertical drag while
 * held scrolls pItems within aspect-dependent bounds, and a release with no drag passes the point
 * to checkItems, which opens the banner link or lets every icon test the tap.
 */
using UnityEngine;



using System.Collections.Generic;



using UnityEngine.UI;


public class CMoreGames : MonoBehaviour
{

    public GameObject pMainMenu;

    public GameObject pBackButton;

    /// <summary>
    /// Set by the first Init so the icons are built only once; later calls only reset the click
    /// state.
    /// </summary>
    bool isInit=false;

    public Camera cam;

    /// <summary>
    /// Local Y that pItems is snapped to after Init, and the lowest Y that scrolling allows.
    /// </summary>
    public float fItemsY = 1.77f;

    public GameObject pItems;

    public Collider2D pBackCollider;

    public Collider2D pBanerCollider;

    public Sprite[] pBackgroundSprites;

    public Sprite[] pIcons;

    public GameObject pIconPrefab;

    /// <summary>
    /// Filled by Init with one instance per entry of pIcons; checkItems forwards taps to each.
    /// </summary>
    List<GameObject> pIconObject = new List<GameObject>();

    public string pBanerURL = "http://itunes.apple.com/us/app/atomic-galactic-rider-van/id523252225?mt=8";

    /// <summary>
    /// Read in parallel with pName, pPrice and pIcons by index, so each of these arrays needs at
    /// least pIcons.Length entries.
    /// </summary>
    public string[] pLinks= new string[] {"http://itunes.apple.com/us/app/apocalypse-zombie-commando/id473693138?mt=8", "http://itunes.apple.com/pl/app/montezuma-stones/id438592801?mt=8", "http://itunes.apple.com/us/app/crush-the-balls/id434563672?mt=8", "http://itunes.apple.com/us/app/swapper-the-rolling-ball-machine/id347635955?mt=8", "http://itunes.apple.com/us/app/van-pershing-the-showdown/id417237577?mt=8", "http://itunes.apple.com/us/app/van-pershing/id392720418?mt=8", "http://itunes.apple.com/us/app/mr-monster-runner/id408743554?mt=8", "http://itunes.apple.com/us/app/swapper-time-attack/id362147606?mt=8"};

    public string[] pName = new string[] {"Apocalypse Zombie Commando", "Montezuma Stones", "Crush The Balls", "Swapper The Rolling Ball Machine", "Van Pershing The Showdown", "Van Pershing Monster Hunter", "MR - Monster Runner", "Swapper Time Attack"};

    public string[] pPrice = new string[] {"0.99$", "FREE", "0.99$", "0.99$", "0.99$", "0.99$", "0.99$", "0.99$"};



    /// <summary>
    /// Set once the pointer moves at least a whole pixel vertically during a press, so the release
    /// is not treated as a tap.
    /// </summary>
    bool isMove = false;

    /// <summary>
    /// True from the frame the button goes down until the frame it is released.
    /// </summary>
    bool isClick = false;



    // Use this for initialization

    void Start ()

    {



    }

    

    // Update is called once per frame

    void Update ()

    {

        touchPosition = Input.mousePosition;

        if (isClick) {
            if (Input.GetMouseButtonUp (0)) {
                isClick = false;
                if (!isMove) {
                    checkItems (Input.mousePosition);
                }
            } else {
                // Truncating to int ignores sub-pixel jitter; this early return skips the end of
                // Update, so the previous position is stored here as well.
                float d = (touchPosition.y - oldTouchPosition.y);
                int dy = (int)d;
                if (dy == 0)
                {
                    oldTouchPosition = touchPosition;
                    return;
                }
                
                isMove = true;
                Vector3 v = pItems.transform.localPosition;
                // Scrolls 0.05 units per pixel, so a 40 pixel drag moves the list 2 units.
                v.y = v.y + d * 0.05f;



                float h = Screen.height;
                float w = Screen.width;

                float a = w / h;
                float n = 4.8f;
                float y = 0.0f;
        
                // Aspect picks the span n; for example 640x1136 gives about 0.563, which is below
                // 0.58, so n is 11.36.
                if (a < 0.58f) {
                    n = 11.36f;
                    y = fItemsY;
                } else if (a < 0.68f) {
                    n = 9.6f;
                    y = fItemsY;
                } else {
                    n = 10.24f;
                    y = fItemsY;
                }

                // With n 11.36 and fItemsY 1.77 the upper bound is 41.4 - 22.72 + 1.77 = 20.45.
                float ymax = 20.7f * 2f - n * 2 + y;



                if (v.y < y) {
                    v.y = y;
                }

                if (v.y > ymax) {
                    v.y = ymax;
                }

                pItems.transform.localPosition = v;
            }
        } else {
            // A click starts only on the frame the button goes down; isMove is cleared on every
            // frame with no click in progress.
            isClick = Input.GetMouseButtonDown (0);
            isMove = false;
            if (isClick)
                checkExit (Input.mousePosition);
        }

        // Kept so that the next frame can measure the drag.
        oldTouchPosition = touchPosition;

}

    Vector3 touchPosition;

    Vector3 oldTouchPosition;

    /// <summary>
    /// Tests a 5 by 2 rectangle centred at x 3.9 and the back button's local Y; a back button Y of
    /// -6.93 accepts Y values from -7.93 to -5.93.
    /// </summary>
    void checkExit(Vector3 touchPosition)

    {
        Vector3 worldTouch = cam.ScreenToWorldPoint(touchPosition);

        Vector3 pos = pBackButton.transform.localPosition;

        float x = 3.9f;

        float y = pos.y;

        float wb = 5.0f;

        float hb = 2.0f;

        float x0 = x - wb * 0.5f;

        float x1 = x + wb * 0.5f;

        float y0 = y - hb * 0.5f;

        float y1 = y + hb * 0.5f;

        if (x0 <= worldTouch.x && x1 >= worldTouch.x && y0 <= worldTouch.y && y1 >= worldTouch.y )
            {
                // Deactivating this object also stops its Update until it is shown again.
                pMainMenu.SetActive(true);
                gameObject.SetActive(false);
            }
        

     }



    void checkItems(Vector3 touchPosition)

    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(touchPosition);

        Vector2 touchPos = new Vector2(wp.x, wp.y);

        // The banner takes priority, and the return keeps the icons from also reacting.
        if (pBanerCollider == Physics2D.OverlapPoint(touchPos))
        {
            Application.OpenURL(pBanerURL);
            return;
        }

        for (int i=0; i < pIconObject.Count; i++)
            {
                GameObject o = pIconObject[i];
                // Each icon runs its own hit test with the screen position.
                o.GetComponent<CBaner> ().check (touchPosition);
            }

    }



    /// <summary>
    /// Called each time the screen opens; it clears any drag or click left from before.
    /// </summary>
    public void Init()

    {
        isMove = false;

        isClick = false;



        if (!isInit)

        {
            float h = Screen.height;

            float w = Screen.width;

            float a = w / h;



            float x = 0.0f;

            float y = 0.0f;

            // x raises the list and the first icon, and y lowers the back button, depending on the
            // aspect.
            if (a < 0.58f) {
                x = 1.76f;
                y = 3.7f;
            } else if (a < 0.68f) {
                x = 0.0f;
                y = 0.0f;
            } else {
                x = 0.64f;
                y = +1.3f;
            }

                

                Vector3 at = pItems.transform.localPosition;
                at.y += x;
                pItems.transform.localPosition = at;
                isInit = true;

                // The first icon sits at 0.8 + x and each one after it 4.35 lower; with x 1.76
                // that gives 2.56, then -1.79, then -6.14.
                Vector3 ip = new Vector3(0, 0.8f + x, 0);

                 float icony = 4.35f;

                int ic = 0;
                for (int i=0; i < pIcons.Length; i++)
                {
                // With no parent yet, ip acts as a world position; assigning transform.parent
                // keeps that world position.
                GameObject o = Instantiate (pIconPrefab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
                pIconObject.Add (o);
                                o.transform.localPosition = ip;
                o.transform.parent = pItems.transform;
                o.GetComponent<CBaner> ().Init (pName[i], pPrice[i], pLinks[i],  pIcons[i], pBackgroundSprites[ic]);
                    // ic alternates 0, 1, 0, so backgrounds alternate and pBackgroundSprites needs
                    // at least two entries.
                    ic++;
                    if (ic > 1)
                        ic = 0;
                    ip.y -= icony;

                }

                
                // The offset x was applied before the icons were placed; here pItems is snapped
                // back to fItemsY and the icons move with it.
                Vector3 ip1 = pItems.transform.localPosition;
                ip1.y = fItemsY;
                    pItems.transform.localPosition = ip1;
                    
                    
                    Vector3 bp = pBackButton.transform.localPosition;
                    // With fItemsY 1.77 and y 3.7, the back button goes to -10.63.
                    bp.y = -8.7f + fItemsY - y;
                    pBackButton.transform.localPosition = bp;
        }

    }
}
