/*
 * Holds a match's block type and the blocks that formed it.
 */
using UnityEngine;
using System.Collections;

public class MatchStruct  {

	public int type;
	public ArrayList blocks;


	public MatchStruct(int typeIn, ArrayList blocksIn)
	{
		type = typeIn;
		blocks = blocksIn;
	}

}
