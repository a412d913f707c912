/*
 * Holds two slot ids, two tile ids and a state. Clear sets the ids to -1 and the state to -2.
 */
using UnityEngine;

public class CLogicItem
{
	private static int HARD_ITEM = -2;
	private static int FREE_ITEM = -1;

	public int[] pSlots = new int[2];
	public int[] pTilesID = new int[2];
	public int iState;
	
	void Start () {
		
		
	}
	
	void Update () {
		
		
	}
	
	public void Clear()
	{
		pSlots[0] = FREE_ITEM;
		pSlots[1] = FREE_ITEM;
		pTilesID[0] = FREE_ITEM;
		pTilesID[1] = FREE_ITEM;
		iState = HARD_ITEM;
	}
}
