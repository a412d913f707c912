using UnityEngine;

/// <summary>
/// CHud - Hud system class - works at the background of the game.
/// 	   It is sitting at the same camera as levels and is not modfied.
/// 	   It contains Buttons which is checked during touch events.
/// </summary>
public class CHud : MonoBehaviour 
{
	public GameObject[] pButtons;			//buttons available
	public Collider2D[] pColliders;			//colliders - to find what button is pressed

	public GameObject[] pLevelNumbers;		//digits of the level number
	public GameObject[] MoveNumbers;

	public Sprite[] pDigitsSprite;			//sprites for numbers
	public AudioClip click;					//sfx for sound
	
	private int 	iMoves = 0;				//moves of the level
	public Camera 	cam;					//cam

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{

	}
	
	/// <summary>
	/// Sfx Sound Play
	/// </summary>
	private void SfxPlay()
	{	
		// The click is skipped while the source is still playing, so quick taps don't restart it.
		GameObject g = GameObject.FindGameObjectWithTag("Game");
		if( g.GetComponent<CGame>().GetSoundActive() && 
		   !GetComponent<AudioSource>().isPlaying )
		{
			GetComponent<AudioSource>().clip = click;
			GetComponent<AudioSource>().Play();
		}	
	}

	/// <summary>
	/// Sets the moves.
	/// </summary>
	/// <param name="moves">Moves.</param>
	public void SetMoves( int moves )
	{
		iMoves = moves;

		// Shows three digits: hundreds, tens, units. 47 shows 0,4,7. A digit outside 0-9 leaves
		// that sprite as it was, so 1234 keeps the old first digit and shows 3,4.
		int rest = moves;
		int num = 0;
		int tp = 100;
		
		for( int i = 0; i < 3; i++ )
		{
			num = rest / tp;
			//set number
			if( num >= 0 && num < 10 )  MoveNumbers[ i ].GetComponent<SpriteRenderer>().sprite = pDigitsSprite[ num ];
			rest -= num * tp;
			tp /= 10;
		}	
	}

	/// <summary>
	/// Sets the level ID.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	public void SetLevelID( int levelID )
	{
		//set level id
		int rest = levelID;
		int num = 0;
		int tp = 100;
		
		// Same three-digit split as SetMoves. 7 shows 0,0,7.
		for( int i = 0; i < 3; i++ )
		{
			num = rest / tp;
			//set number
			if( num >= 0 && num < 10 )  pLevelNumbers[ i ].GetComponent<SpriteRenderer>().sprite = pDigitsSprite[ num ];
			rest -= num * tp;
			tp /= 10;
			
		}
	}

	/// <summary>
	/// Gets the moves.
	/// </summary>
	/// <returns>The moves.</returns>
	public int GetMoves()
	{
		return iMoves;
	}

	/// <summary>
	/// Executes the command.
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private void ExecuteCMD( int cmd )
	{
		GameObject g = GameObject.FindGameObjectWithTag("Board");
		// The click plays for every command, including 0.
		SfxPlay();
		
		switch( cmd )
		{
			case 0: break; //nothing - menu 
			case 1: g.GetComponent<CBoard>().Restart(); break;	//restart
			case 2: g.GetComponent<CBoard>().BackToMain(); break;	//menu
		}
	}

	/// <summary>
	/// Checks the button.
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>
	private void CheckButton( Vector3 touchPosition )
	{
		// The button index is the command: 0 does nothing, 1 restarts, 2 returns to the menu.
		// pColliders must be index-aligned with pButtons and at least as long.
		Vector3 world = cam.ScreenToWorldPoint( touchPosition );
		Vector2 world2 = new Vector2( world.x, world.y );

		//find and execute clicked action
		for (int i = 0; i < pButtons.Length; i++) 
		{
			if( pColliders[ i ] == Physics2D.OverlapPoint( world2 ) )
			{
				ExecuteCMD( i );
				break;
			}
		}


	}

	/// <summary>
	/// Saves the H score.
	/// </summary>
	public void SaveHScore()
	{
	}

	/// <summary>
	/// Sets the scores.
	/// </summary>
	/// <param name="score">Score.</param>
	public void SetScores( int score )
	{

	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// The HUD acts on button release, not press.
		if( Input.GetMouseButtonUp(0) ) CheckButton( Input.mousePosition );
	}
}
