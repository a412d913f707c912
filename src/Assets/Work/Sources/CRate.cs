/*
 * Shows a two-button prompt. While the prompt is active, each mouse release is checked against two
 * squares in the world space of cam: the left one calls CGame.RateAndroid(0), the right one
 * RateAndroid(1), and either one hides the prompt. On Android, Escape quits the application. Show
 * makes the prompt accept input again.
 */
using UnityEngine;








public class CRate : MonoBehaviour

{

    public Camera cam;



    public Collider2D[] pButtonsCollider;



    /// <summary>
    /// Cleared by a button hit, so no further checks run until Show is called.
    /// </summary>
    bool isActive = true;



    // Use this for initialization

    void Start ()

    {

    

    }

    

    // Update is called once per frame

    void Update () {

        if (isActive)

        {

            if (Application.platform == RuntimePlatform.Android &&
                Input.GetKey (KeyCode.Escape)) {
                Application.Quit ();
            }

            if (Input.GetMouseButtonUp(0))

            {

                check(Input.mousePosition);

            }

        }

    }



    void check(Vector3 touchPosition)

    {

        Debug.Log ("check");



        // Looked up on every check, so an object tagged Game with a CGame component must exist.
        GameObject pGame = GameObject.FindGameObjectWithTag ("Game");



        Vector3 worldTouch = cam.ScreenToWorldPoint (touchPosition);



        // The squares have a half-size of 2.2 and are centred at (-3, -1) and (3, -1), so a hit
        // needs Y between -3.2 and 1.2.
        float bx = -3 ;

        float by = -1;

        float bs = 2.2f;



        if (by - bs <= worldTouch.y && by + bs >= worldTouch.y)

        {

            if (bx - bs <= worldTouch.x && bx + bs >= worldTouch.x)

            {

                pGame.GetComponent<CGame>().RateAndroid(0);

                isActive = false;

                gameObject.SetActive(false);

            }

            else    

            {

                bx = 3;

                if (bx - bs <= worldTouch.x && bx + bs >= worldTouch.x)

                {

                    pGame.GetComponent<CGame>().RateAndroid(1);

                    gameObject.SetActive(false);

                    isActive = false;

                }





            }

        }



    }



    public void Show()

    {

        isActive = true;

    }

}
