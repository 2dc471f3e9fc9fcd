/*
 * Draws short-lived lightning bolts between the blocks of one match. addMatch lays the matched
 * blocks into an empty width-by-height array, and a depth-first walk from the first block draws a
 * bolt to each newly reached neighbour. Every block's x and y must fall inside the grid size given
 * to the constructor, and the match must hold at least one block.
 */
using UnityEngine;

public class LightningManager  {

	private int _gridWith                               = 0;
	private int _gridHeight                             = 0;
	private const float _LIGHTNING_DURATION             = 0.225f;


	public LightningManager(int gridWith, int gridHeight)
	{

		_gridWith = gridWith;
		_gridHeight = gridHeight;
	}

	public void addMatch(MatchStruct match)
	{
		Block[,] arrMatch = new Block[_gridWith ,_gridHeight];

		foreach(Block block in match.blocks ) {

			arrMatch[(int)block.x, (int)block.y] = block;
		}


		spreadLightning( (Block)match.blocks[0], arrMatch);
	}

	/// <summary>
	/// Nulling the current cell first marks it visited, so each block is reached once and the
	/// recursion ends. For a run at x = 2, 3, 4 starting at 2, the walk draws 2→3 and 3→4, then
	/// finds 3 already cleared.
	/// </summary>
	private void spreadLightning(Block b, Block[,] grid)
	{

		grid[(int)b.x,(int)b.y] = null;

		Block nextBlock;

		nextBlock = getBlock((int)b.x+1, (int)b.y, grid);

		if(nextBlock != null)
		{
			createLightning(b, nextBlock);
			spreadLightning(nextBlock, grid);
		}

		nextBlock = getBlock((int)b.x-1, (int)b.y, grid);
		if(nextBlock != null)
		{
			createLightning(b, nextBlock);
			spreadLightning(nextBlock, grid);
		}

		nextBlock = getBlock((int)b.x, (int)b.y+1, grid);
		if(nextBlock != null)
		{
			createLightning(b, nextBlock);
			spreadLightning(nextBlock, grid);
		}

		nextBlock = getBlock((int)b.x, (int)b.y-1, grid);
		if(nextBlock != null)
		{
			createLightning(b, nextBlock);
			spreadLightning(nextBlock, grid);
		}


	}
	

	private Block getBlock(int x, int y, Block[,] grid)
	{
		if(x >= 0 && x < grid.GetLength(0) && y >= 0 && y < grid.GetLength(1))
		{
			return grid[x,y];
		}
			return null;
	}



	private void createLightning(Block a, Block b)
	{

		// The bolt is 0.05 wide while the slow-working value is above zero, otherwise 0.2.
		float width = Singleton<VarManager>.Instance.GetVar<float>(Diathermy.O_WORKING_SLOW) > 0 ? 0.05f : 0.2f;

		GameObject obj = new GameObject();
		// Lightning draws in local space, so the block positions become offsets from this object
		// and the bolt sits 0.5 lower on z.
		obj.transform.position = new Vector3(0, 0, -0.5f);

		Lightning light = obj.AddComponent<Lightning>();
		light.start = a.transform.position;
		light.end = b.transform.position;

		light.segments = 6;

		light.startWidth = width;
		light.endWidth = width;
		
		light.range = 0.25f;
		light.DestroyAfter(_LIGHTNING_DURATION);
	}

	
		
}
