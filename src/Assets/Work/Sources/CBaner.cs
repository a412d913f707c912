using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// CBaner - one game on the More Games screen: name, price, icon and link
/// </summary>
public class CBaner : MonoBehaviour
{
    public Text pName;

    public Text pPrice;

    public GameObject pIcon;

    public GameObject pBackground;

    public Collider2D pCollider;

    string pLink;

    /// <summary>
    /// Shows the game's name, price, icon and background.
    /// </summary>
    public void Init(string name, string price, string link, Sprite icon, Sprite background)
    {
        pName.text = name;
        pPrice.text = price;
        pLink = link;
        pIcon.GetComponent<SpriteRenderer>().sprite = icon;
        pBackground.GetComponent<SpriteRenderer>().sprite = background;
    }

    /// <summary>
    /// Opens the game's link when the touch is on this banner.
    /// </summary>
    public void check(Vector3 touchPosition)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(touchPosition);

        if (pCollider == Physics2D.OverlapPoint(new Vector2(wp.x, wp.y)))
        {
            Application.OpenURL(pLink);
        }
    }
}
