using UnityEngine;

/// <summary>
/// CInGame.cs - InGame Logic
/// </summary>	
public class CInGame : MonoBehaviour 
{
	public GameObject menu;
	public GameObject pBoard;
	/// <summary>
	/// Degs to rad
	/// </summary>
	/// <returns>The to rad.</returns>
	/// <param name="deg">Deg.</param>
	private float DegToRad(float deg)
	{
		float PI = 3.141592653589793f; 
		return (PI /180.0f) * deg;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
	
	}

	/// <summary>
	/// Backed the main android.
	/// </summary>
	public void BackToMainAndroid()
	{
		// The Android back key goes through the board, so the board handles leaving the level.
		pBoard.GetComponent<CBoard>().BackToMain();
	}

	/// <summary>
	/// Backed to the main.
	/// </summary>
	public void BackToMain()
	{
		GameObject game = GameObject.FindGameObjectWithTag("Game");
 		game.GetComponent<CGame>().ShowLevelMenu();
	}

	/// <summary>
	/// Not used - Animation
	/// </summary>
	private void Anim()
	{
	}

	/// <summary>
	/// Resume level
	/// </summary>
	public void Resume()
	{
	}

	/// <summary>
	/// Play Again the same level.
	/// </summary>
	public void PlayAgain()
	{
	}

	/// <summary>
	/// Play the specified level.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	public void Play( int levelID )
	{	
		GameObject game = GameObject.FindGameObjectWithTag("Game");
		// The board still starts the level when no object is tagged Game. The state is set only
		// when that object exists.
		if( game )
		{
			//in game state
			game.GetComponent<CGame>().SetState( 2 );
		}
		
		pBoard.GetComponent<CBoard>().NewGame( levelID );
	}

	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
	}

	
	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show()
	{	
	}

}
