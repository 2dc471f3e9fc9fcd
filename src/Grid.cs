using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/**
 *  The grid consists of all the blocks. It contains functions to switch, check for matches, remove and spawn blocks.
 * 
 */ 
public class Grid
{
		public const string PURGE_TYPE_REMOVE      = "PURGE_TYPE_REMOVE";
		public const string PURGE_TYPE_FALL        = "PURGE_TYPE_FALL";	
		
		private const float _FILL_DROP_TIME        = 0.525f;
		private const float _FILL_DROP_DELAY_PER_X = 0.0375f; // for each X index in the array, this is the time added on top of the _FILL_DROP_TIME (optional for the drop animation)
		private const float _FILL_DROP_DELAY_PER_Y = 0.015f; // for each Y index in the array, this is the time added on top of the _FILL_DROP_TIME (optional for the drop animation)
	
		public Action CollapseDone               = null;
		public Action<Block> BlockClick          = null;
		public Action SwitchSuccessfull          = null;
		public Action<MatchStruct> MatchMade     = null;
		public Action BlocksSpawned              = null;
		public Action SwitchFailed               = null;
		public Action BlockRemoved               = null;

		public int         levelWidth            = 7;
		public int         levelHeight           = 7;
		public int[,]      startGrid;

		private int            movingBlocks      = 0;
		private int            blocksRemoving    = 0;
		private int            removedBlocks     = 0;
		private Dictionary<Block, int> blocksInCombination;
		private ArrayList      gaps              = null;
		private Block[,]       grid;
	
		private ArrayList      _switchingBlocks  = null;
		private bool           _interactive      = true;
		
	public Grid ()
	{
	}
	
	public void init()
	{
		levelWidth  = 7;
		levelHeight = 7;
		grid        = new Block[levelWidth,levelHeight];
		fillLevel();
	}

	public void Cleanup()
	{

		foreach(Block b in grid)
		{
			
			if(b != null){

				b.MoveDone -= handleFillDone;
				b.MoveDone -= handleRemoveDone;
				b.MouseDown -= handleBlockClick;
				b.MoveDoneX -= blockMoveDoneX;
				b.MoveDoneY -= blockMoveDoneY;
				b.Removed -= blockRemoved;	

				GameObject.Destroy(b.gameObject);
			}
			
		}


					
	}

		public void Purge(string purgeType)
		{
			for(int x = 0; x < levelWidth; x++)
			{
				for(int y = 0; y < levelHeight; y++)
				{
					if(grid[x,y] != null)
					{
						Block block = grid[x,y];
						// Blocks fall a full board height below their cell, with a random 0 to 0.5
						// second delay so they do not leave in one line.
						if(purgeType == PURGE_TYPE_FALL) block.move(x, y - levelHeight, _FILL_DROP_TIME, UnityEngine.Random.Range(0f, 0.5f));
						// Each block gets its own random delay of up to one second, so the board
						// clears piece by piece.
						if(purgeType == PURGE_TYPE_REMOVE) block.removeBlock(UnityEngine.Random.Range(0f, 1f));
					}
				}
			}
		}
	
	
	
		
		/**
		 *  Initialize the whole grid. The blocks are created ans put on their positions.
		 * 
		 */	
		private void fillLevel()
		{
			int prevTypeSegment = 0;

			for(int x = 0; x < levelWidth; x++)
			{
			
				for(int y = 0; y < levelHeight; y++)
				{					
					
					if(grid[x,y] != null)
					{
						deleteBlock(grid[x,y]);
						grid[x,y] = null;
					}
			
					if(startGrid != null) // predefined grid
					{					
						// startGrid is indexed [row, column] with row 0 at the top, so y is
						// flipped to turn the board's bottom-up y into a top-down row.
						prevTypeSegment = startGrid[levelHeight-1-y,x];
					}
					else // random grid
					{
						Dictionary<int, int> surroundingBlocksTypes = findSurroundingsTypes(x,y);

						bool typeFound = false;


						// A type is accepted only if no run of two beside this cell has it, so a
						// random board never starts with a match of three.
						while(!typeFound)
						{
							prevTypeSegment = getRandomType();
							if(!surroundingBlocksTypes.ContainsKey(prevTypeSegment)) typeFound = true;
							else if(surroundingBlocksTypes[prevTypeSegment] == 0) typeFound = true;
						}
					}

					
					
					// Each block starts one board height above its cell and falls into place,
					// delayed by its column and row; for example, x=2, y=3 waits 2*0.0375 +
					// 3*0.015 = 0.12 seconds.
					Block tempBlock = createBlock(x, y+levelHeight, prevTypeSegment);
					tempBlock.MoveDone += handleFillDone;
					// Every falling block is counted, and handleFillDone looks for moves only once
					// the last one lands.
					movingBlocks++;
					tempBlock.move(x, y, _FILL_DROP_TIME, x * _FILL_DROP_DELAY_PER_X  + y * _FILL_DROP_DELAY_PER_Y);
					grid[x,y] = tempBlock;
				}
			}
		}
		
		/**
		 *  Check for possible combinations when the level is created so we won't create a combination by default.
		 *  @return: the types of a possible combination
		 */ 
		private Dictionary<int, int> findSurroundingsTypes(int x, int y)
		{
			Dictionary<int, int> possibleCombinations = new Dictionary<int, int>();
			// The table has room for types 0 to 14, so NR_OF_BLOCKS must not go above 15 or the
			// lookups below will throw.
			for(int type = 0; type < 15; type++)
			{				
				possibleCombinations.Add(type, 0);
			}

			// Only pairs that are already placed count, which during fillLevel means the two cells
			// to the left or below.
			if(x > 1 && grid[x-1,y] != null && grid[x-2,y] != null && grid[x-1,y].type == grid[x-2,y].type)
			{
				possibleCombinations[grid[x-1,y].type]++;
			}
			if(x < levelWidth-2 && grid[x+1,y] != null && grid[x+2,y] != null && grid[x+1,y].type == grid[x+2,y].type)
			{
				possibleCombinations[grid[x+1,y].type]++;
			}
			if(y > 1 && grid[x,y-1] != null && grid[x,y-2] != null && grid[x,y-1].type == grid[x,y-2].type)
			{
				possibleCombinations[grid[x,y-1].type]++;
			}
			if(y < levelHeight-2 && grid[x,y+1] != null && grid[x,y+2] != null && grid[x,y+1].type == grid[x,y+2].type)
			{
				possibleCombinations[grid[x,y+1].type]++;
			}
			
			return possibleCombinations;
		}
		
		
	
		public void removeBlock(Block block)
		{
			// This resets the gap list to the single removed cell; removedBlocks also goes back to
			// zero.
			gaps = new ArrayList();
			gaps.Add(new Vector2 (block.x, block.y));
			deleteBlock(block);
			
			grid[(int)block.x,(int)block.y] = null;

			if(BlockRemoved != null) BlockRemoved();
			
			removedBlocks = 0;
		}

		/**
		 * Can be used to put the grid in interactive or non interactive mode
		 */ 
		public void SetInteractive(bool interactive)
		{			
			_interactive = interactive;
			if(grid != null)
			{
				foreach(Block b in grid)
				{
					if(b != null) b.interactive = interactive;
				}
			}
		}

		public void SetInteractiveGrid(int[,] interactiveGrid)
		{			
			
			if(grid != null)
			{
				for(int x = 0; x < levelWidth; x++)
				{
					for(int y = 0; y < levelHeight; y++)
					{
						Block block = grid[x,y];
						if(block != null)
						{
							// interactiveGrid uses the same flipped [row, column] layout as
							// startGrid; only a value of 1 makes a block clickable.
							int isInteractive = interactiveGrid[levelHeight-1-y,x];
							block.interactive = isInteractive == 1 ? true : false;
						}
					}
				}
			}
		}
		
		/**
		 *  returns a random block type, below the configured number of block types
		 */
		private int getRandomType()
		{
			int randomType = UnityEngine.Random.Range(0, Singleton<VarManager>.Instance.GetVar<int>(VarName.NR_OF_BLOCKS));
			return randomType;
		}
		
		
		/**
		 * As long as movingBlocks isn't zero there are still blocks dropping from the sky and we cannot check for combinations
		 */ 
		private void handleFillDone(Block block)
		{
			// Unsubscribing here stops later moves of this block from counting against the fill.
			block.MoveDone -= handleFillDone;
			movingBlocks--;
			if(movingBlocks == 0) checkForNoMoreMoves();			
		}

		private void checkForNoMoreMoves()
		{
			if(noMoreMovePossible()) refillLevel();  // checks or the current grid allows any moves anymore, if not the level is refilled with the purge function.
			else
			{
				_OnCollapseDone();
			}
		}

		private void _OnCollapseDone()
		{
			if(CollapseDone != null) CollapseDone();
		}
		
		/**
		 *  The purge function, triggerd by 'noMoreMovePossible'
		 */ 
		private void refillLevel()
		{

			for(int x = 0; x < levelWidth; x++)
			{
				for(int y = 0; y < levelHeight; y++)
				{					
					Block tempBlock = getBlock(x, y);
					if(tempBlock != null)
					{
						movingBlocks++;
						tempBlock.MoveDone += handleRemoveDone;
						// Every block slides below the board; when the last one arrives,
						// handleRemoveDone rebuilds the whole board.
						tempBlock.move(x, y - levelHeight, 0.2f, 0f);
					}
				}
			}
		}
	
		// The refill function
		private void handleRemoveDone(Block block)
		{
			block.MoveDone -= handleRemoveDone;
			deleteBlock(block);
			// The block now stands levelHeight cells below the board, so the cell it came from is
			// the one cleared.
			grid[(int)block.x,(int)block.y + levelHeight] = null;
			
			movingBlocks--;
			
			if(movingBlocks == 0)
			{
				fillLevel();
			}
		}
		
		/**
		 *  Create the block and return it
		 *  @param : x, y : the coordinates of the block on the grid,
		 *           type : the type of the block (determines it's color)
		 *  @return : the diathermy block created
		 */ 
		private Block createBlock(int x, int y, int blockType)
		{
			string blockFileName = ResourceNames.BLOCK_ + blockType;
			GameObject newBlock = Singleton<ResourceManager>.Instance.InstantiateByName(blockFileName, new Vector3(), GameObject.Find("BlockContainer"));
			Block block = newBlock.GetComponent<Block>();
			
			block.interactive = _interactive;
			block.Init(x, y, blockType);
			block.MouseDown += handleBlockClick;
			block.MoveDoneX += blockMoveDoneX;
			block.MoveDoneY += blockMoveDoneY;
			block.Removed += blockRemoved;
			return block;
		}

		private void deleteBlock(Block block)
		{
			block.MouseDown -= handleBlockClick;
			block.MoveDoneX -= blockMoveDoneX;
			block.MoveDoneY -= blockMoveDoneY;
			block.Removed -= blockRemoved;
			GameObject.Destroy(block.gameObject);
		}
		
		private void handleBlockClick(Block block)
		{
			_OnBlockClick(block);
		}

		private void _OnBlockClick(Block block)
		{
			if(BlockClick != null) BlockClick(block);
		}
		
		private void blockMoveDoneY(Block block)
		{			
			movingBlocks--;
			// X moves never trigger the gap check, and only the last Y move to finish does.
			if(movingBlocks == 0) checkForGaps();
		}
		
		private void blockMoveDoneX(Block block)
		{			
			movingBlocks--;
		}
		
		private void blockRemoved(Block block)
		{
			deleteBlock(block);
			grid[(int)block.x,(int)block.y] = null;
			
			blocksRemoving--;
			// The board collapses only once every block of the current removal has finished
			// disappearing.
			if(blocksRemoving == 0) collapse();
		}
		
		
	
	
		
	
		/**
		 *  Check if there are any gaps in the grid, if not, check for matches. If yes collapse the grid
		 */ 
		private void checkForGaps()
		{
			gaps = new ArrayList();
			
			for(int x = 0; x < levelWidth; x++)
			{
				// The top row is skipped: a gap matters only if some block above it still has to
				// fall.
				for(int y = 0; y < levelHeight-1; y++)
				{					
					if(grid[x,y] == null && grid[x,y+1] != null)
					{
						gaps.Add(new Vector2(x,y));
					}			
				}	
			}	
			
			if(gaps.Count == 0)  checkCombinations(false);
			else collapse();
		}
		
		
		/**
		 *  Check for combinations in the current grid				
		 */ 
		public void checkCombinations(bool forceCheck=false)
		{			
			blocksInCombination = new Dictionary<Block, int>();


			int prevType = -1;
			int countMatch = 0;
			bool checkMatch = false;
			ArrayList currentBlocksMatch = new ArrayList();

			if(!forceCheck) 
			{
				// If the O_NOT_WORKING variable is above zero, or O_WORKING_SLOW is above zero and
				// a random roll is over 0.65, matching is skipped. This counts as no match, so a
				// pending switch is undone. forceCheck bypasses this.
				if (Singleton<VarManager>.Instance.GetVar<float>(Diathermy.O_NOT_WORKING) > 0f || (Singleton<VarManager>.Instance.GetVar<float>(Diathermy.O_WORKING_SLOW) > 0f && UnityEngine.Random.Range(0f, 1f) > 0.65f))
				{
					removeCombinations();
					Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.MATCH_CHECK));
					return;
				}
			}
			
			
			// Check all vertical matches
			for(int x = 0; x < levelWidth; x++)
			{
				prevType = -1;
				countMatch = 0;
				currentBlocksMatch = new ArrayList();
				
				// The loop runs one step past the last row so that a run ending at the top edge is
				// still checked.
				for(int y = 0; y <= levelHeight; y++)
				{				
					if(y == levelHeight) checkMatch = true;
					else if(grid[x,y] != null)
					{
						if(prevType == -1)
						{
							countMatch = 1;
							currentBlocksMatch = new ArrayList();
							currentBlocksMatch.Add(grid[x,y]);
							prevType = grid[x,y].type;
						}
						else if(grid[x,y].type == prevType)
						{
							countMatch++;
							currentBlocksMatch.Add(grid[x,y]);
						}
						else checkMatch = true;
					} 
					else checkMatch = true;
					
					
					if(checkMatch == true)
					{
						if(countMatch >= 3)
						{
							dispatchMatch(currentBlocksMatch);

							removedBlocks += countMatch;
							
							// At this point y is the first cell after the run, so the run covers
							// y-countMatch up to y-1.
							for(int i = y - countMatch; i < y; i++)
							{

								// Using a dictionary as a set means a block that sits in both a
								// row match and a column match is removed only once.
								if(!blocksInCombination.ContainsKey(grid[x,i])) blocksInCombination[grid[x,i]] = 0;

							}
						}
						
						if(y < levelHeight)
						{
							if(grid[x,y] != null)
							{
								prevType = grid[x,y].type;
								countMatch = 1;
								currentBlocksMatch = new ArrayList();
								currentBlocksMatch.Add(grid[x,y]);
							}
							else
							{
								prevType = -1;
								countMatch = 0;
								currentBlocksMatch = new ArrayList();
							}
						}
						
						checkMatch = false;
						
					}
					
				}
				
				
			}

			// Check all horizontal matches
			for(int y = 0; y < levelHeight; y++)
			{
				prevType = -1;
				countMatch = 0;
				currentBlocksMatch = new ArrayList();
				for(int x = 0; x <= levelWidth; x++)
				{
					if(x == levelWidth) checkMatch = true;
					else if(grid[x,y] != null)
					{
						if(prevType == -1)
						{
							countMatch = 1;
							prevType = grid[x,y].type;
							currentBlocksMatch = new ArrayList();
							currentBlocksMatch.Add(grid[x,y]);
						}
						else if(grid[x,y].type == prevType)
						{
							countMatch++;
							currentBlocksMatch.Add(grid[x,y]);
						}
						else checkMatch = true;
					} 
					else checkMatch = true;
					
					
					if(checkMatch == true)
					{
						if(countMatch >= 3)
						{
							dispatchMatch(currentBlocksMatch);

							removedBlocks += countMatch;

							for(int i = x - countMatch; i < x; i++)
							{
								if(!blocksInCombination.ContainsKey(grid[i,y])) blocksInCombination[grid[i,y]] = 0;
							}
						}
						
						if(x < levelWidth)
						{
							if(grid[x,y] != null)
							{
								prevType = grid[x,y].type;
								countMatch = 1;
								currentBlocksMatch = new ArrayList();
								currentBlocksMatch.Add(grid[x,y]);
							}
							else
							{
								prevType = -1;
								countMatch = 0;
								currentBlocksMatch = new ArrayList();
							}
						}
						
						checkMatch = false;
						
					}
					
				}
				
				
				
			}
			
			removeCombinations();
			
		}

			
		private void dispatchMatch(ArrayList currentBlocks)
		{
			int prevType = -1;

			foreach(Block b in currentBlocks){
				if(b && prevType == -1) prevType = b.type;
			}

			if(MatchMade != null) MatchMade(new MatchStruct(prevType, currentBlocks));
			
		}
	
		/**
		 *  Complete the combinations --> they will vanish, prepare the board for the collapse function
		 */ 
		private void removeCombinations()
		{
			
			gaps = new ArrayList();
			blocksRemoving = 0;
			foreach(Block b in blocksInCombination.Keys)
			{
				
				gaps.Add(new Vector2 (b.x, b.y));
				
				blocksRemoving++;
				// A delay of -1 is passed through to Block.removeBlock as it stands.
				b.removeBlock(-1f);	
			}

			blocksInCombination = new Dictionary<Block, int>();

			if(gaps.Count == 0)
			{
				// If nothing matched, a pending switch is undone; otherwise any empty cells are
				// filled.
				if(_switchingBlocks != null) switchBack();
				else spawnBlocks();
			}
			else
			{
				if(_switchingBlocks != null)
				{
					// A switch counts as successful as soon as it causes any match, before
					// anything falls.
					if(SwitchSuccessfull != null) SwitchSuccessfull();
					_switchingBlocks = null;
				}
			}
		}
		
		/**
		 *  Generate new blocks, it determines which places are empty and drops new blocks on these gaps.
		 */ 
		private void spawnBlocks()
		{
			int additionalY;
			ArrayList spawnBlocks = new ArrayList();
			Dictionary<int, int> spawnColums = new Dictionary<int, int>();

			for(int x = 0; x < levelWidth; x++)
			{
				for(int y = 0; y < levelHeight; y++)
				{					
					if(grid[x,y] == null)
					{

						// This keeps the lowest empty row of each column. New blocks are placed
						// levelHeight minus that row above their target, so they enter from just
						// above the board in the same order.
						if(!spawnColums.ContainsKey(x) || y < spawnColums[x])
						{
							spawnColums[x] = y;
						}

						spawnBlocks.Add(new Vector2(x, y));
					}
				}	
			}
			
			foreach(Vector2 arrayLocation in spawnBlocks)
			{
				int newType = getRandomType();
			
				additionalY = levelHeight - spawnColums[(int)arrayLocation.x];
				Block block = createBlock((int)arrayLocation.x, (int)arrayLocation.y + additionalY, newType);
				
				grid[(int)arrayLocation.x, (int)arrayLocation.y] = block;
				movingBlocks++;
				block.moveY((int)arrayLocation.y);
			}	

			// If nothing was spawned, no fall will finish to trigger the move check, so it runs
			// here directly.
			if(spawnBlocks.Count == 0) checkForNoMoreMoves();

			if(BlocksSpawned != null) BlocksSpawned(); // let the game start again
		}		
		
		
		private void switchBack()
		{
			
			if(SwitchFailed != null) SwitchFailed();
				
			Block block1 = (Block)_switchingBlocks[0];
			Block block2 = (Block)_switchingBlocks[1];
			
			// The two blocks still hold the positions they had before the swap. So writing each
			// into the other's cell restores the original layout, and the moves send them back
			// home.
			grid[(int)block1.x,(int)block1.y] = block2;
			grid[(int)block2.x,(int)block2.y] = block1;
			
			// The count is set rather than added to: any block still counted from earlier movement
			// is dropped.
			movingBlocks = 2;
			block1.MoveDone += handleMoveBackDone;
			block2.MoveDone += handleMoveBackDone;
			block1.move((int)block2.x, (int)block2.y, 0.2f, 0f);
			block2.move((int)block1.x, (int)block1.y, 0.2f, 0f);	
			
			_switchingBlocks = null;
		}
		
		private void handleMoveDone(Block block)
		{
			block.MoveDone -= handleMoveDone;
			movingBlocks--;
			if(movingBlocks == 0) checkCombinations(false);
		}
		
		private void handleMoveBackDone(Block block)
		{
			block.MoveDone -= handleMoveBackDone;
			movingBlocks--;
			if(movingBlocks == 0) _OnCollapseDone();
		}
		
		
		
		
		
		
		
		
	/**
	 *  Make all the columns of the grid 'collapse' means: all the blocks fall downwards without gaps.
	 */ 
	public void collapse()
	{
		// collapse must not be called with an empty gap list, because sortGaps reads the first
		// entry.
		movingBlocks = 0;
		sortGaps();
		Block nextBlock;
		
		// Shift all the blocks above the gaps downwards
		for(int i = 0; i < gaps.Count; i++)
		{
			Vector2 tempVector = (Vector2)gaps[i];
			
			// Each gap shifts its column down by one cell from the gap upwards; the top cell
			// becomes empty.
			for(int y = (int)tempVector.y; y < levelHeight; y++)
			{
				if(y == levelHeight-1) nextBlock = null; // top row
				else nextBlock = grid[(int)tempVector.x,y+1];
				
				grid[(int)tempVector.x, y] = nextBlock;
				
				if(y != levelHeight-1) grid[(int)tempVector.x,y+1] = null; // clean the top row
				
				if(grid[(int)tempVector.x, y] != null)
				{
					// A block that is already falling is counted once, even though moveY(-1) is
					// called for it again.
					if(grid[(int)tempVector.x,y].movingY == false) movingBlocks++;
					grid[(int)tempVector.x,y].moveY(-1);
				}
			}
		}
		
		// If nothing moved, no move event will come to carry on, so the cleared board is checked
		// straight away.
		if(movingBlocks == 0) removeCombinations(); // if there are no moves at all
	}
	
	/**
	 *  Make sure that for every column the columns are collapsed from the bottom upwards. You cannot have a bottom gap and one on top of that without a block on it.
	 */ 
	private void sortGaps()
	{
		// Gaps are reduced to the lowest one in each column, then ordered by height. Collapsing
		// from there shifts everything above it in a single pass.
		gaps.Sort(new GapComparerX());
		
		int first = 0;
		// column is the x of the current gap and tempHeight its lowest row so far.
		int column = (int)((Vector2)gaps[first]).x;
		int tempHeight = (int)((Vector2)gaps[first]).y;
		ArrayList gapsToFill = new ArrayList();
			
		
			for(int i = 1; i < gaps.Count; i++)
			{
				
			if(column != (int)((Vector2)gaps[i]).x)
			{
				gapsToFill.Add(new Vector2 (column, tempHeight));
				column = (int)((Vector2)gaps[i]).x;
				tempHeight = (int)((Vector2)gaps[i]).y;
				
			}
			else if(tempHeight > ((Vector2)gaps[i]).y)
			{
				tempHeight = (int)((Vector2)gaps[i]).y;
			}
				
		}	
		
		
			gapsToFill.Add(new Vector2 (column, tempHeight));
		gapsToFill.Sort(new GapComparerY());
		gaps = gapsToFill;
	}
	
	
	
	/**
	 *  checks if a move is possible, if not the grid will be refilled.
	 */ 
	private bool noMoreMovePossible()
	{
		ArrayList patterns = new ArrayList();
		// Each pattern gives the offsets of two cells, (x1, y1) and (x2, y2), that would line up
		// with the cell being checked after one swap. matchPossible mirrors each pattern and turns
		// it to the other axis.
		patterns.Add(new PatternStruct(1, 0, 3, 0)); // -- x	  x--   horizontal
		patterns.Add(new PatternStruct(1, 0, 2, -1)); //		   x         |   vertical
		patterns.Add(new PatternStruct(1, 0, 2, 1)); //     	   -         |
		patterns.Add(new PatternStruct(2, 0, 1, -1)); // x  x  x--   
		patterns.Add(new PatternStruct(2, 0, 1, 1)); //     	   x   
		
		
		
		for(int x = 0; x < levelWidth; x++)
		{
			for(int y = 0; y < levelHeight; y++)
			{
				if(matchPossible(x, y, patterns)) return false;
				
			}
		}
	
		return true;
	}

	private struct PatternStruct
	{
		internal int x1;
		internal int x2;
		internal int y1;
		internal int y2;
		
		internal PatternStruct(int X1, int Y1, int X2, int Y2)
		{
			x1 = X1;
			x2 = X2;
			y1 = Y1;
			y2 = Y2;
		}
	}
	
	
	private bool matchPossible(int x, int y, ArrayList patterns)
	{
		foreach(PatternStruct pattern in patterns)
		{
			if(positionsMatch(x, y, x + pattern.x1, y + pattern.y1, x + pattern.x2, y + pattern.y2)) return true;
			if(positionsMatch(x, y, x - pattern.x1, y + pattern.y1, x - pattern.x2, y + pattern.y2)) return true;
			if(positionsMatch(x, y, x + pattern.y1, y + pattern.x1, x + pattern.y2, y + pattern.x2)) return true;
			if(positionsMatch(x, y, x + pattern.y1, y - pattern.x1, x + pattern.y2, y - pattern.x2)) return true;
			
		}
		
		return false;
		
	}
	
	/**
	 *  Returns true if all three given blocks are of the same type.
	 */ 
	private bool positionsMatch(int x, int y, int x1, int y1, int x2, int y2)
	{
		Block block0 = getBlock(x, y);
		Block block1 = getBlock(x1, y1);
		Block block2 = getBlock(x2, y2);
		
		
		// block0 is not checked for null, so this relies on the board being full when the move
		// check runs.
		if(block1 && block2 && block0.type == block1.type && block0.type == block2.type) return true;
		
		return false;
	}
		
	
	/**
	 *  'Switch' makes it possible to switch two blocks. It also triggers every mechanism which makes the game work in the end.
	 */ 	
	public void switchBlocks(Block block1, Block block2)
	{
		_switchingBlocks = new ArrayList();
		_switchingBlocks.Add(block1);
		_switchingBlocks.Add(block2);
			
		// The grid is updated right away, but the blocks keep their old coordinates until their
		// moves finish; switchBack depends on that.
		grid[(int)block1.x,(int)block1.y] = block2;
		grid[(int)block2.x,(int)block2.y] = block1;
			
		// When both blocks have finished moving, handleMoveDone starts the match check.
		movingBlocks = 2;
		block1.MoveDone += handleMoveDone;
		block2.MoveDone += handleMoveDone;
		block1.move((int)block2.x, (int)block2.y, 0.2f, 0f);
		block2.move((int)block1.x, (int)block1.y, 0.2f, 0f);
	}
	
	
	
	
	
	/***********************************************
	 * 
	 *  Santa's little helpers
	 * 
	 *** **********************************************/
	
	
	public Block getBlock(int x, int y)
	{
		if(x >= 0 && x < levelWidth && y >= 0 && y < levelHeight)
		{
			return grid[x,y];
		}
		return null;
	}

		

}

/// <summary>
/// These comparers sort boxed Vector2 gap positions by column and by row.
/// </summary>
public class GapComparerX : IComparer {

	
	int IComparer.Compare(System.Object x, System.Object y)
	{
		if(((Vector2)x).x > ((Vector2)y).x)  return 1;
		else if( ((Vector2)x).x < ((Vector2)y).x ) return -1;
		return 0;
	}
}


public class GapComparerY : IComparer {
	int IComparer.Compare(System.Object x, System.Object y)
    {
        if(((Vector2)x).y > ((Vector2)y).y)  return 1;
		else if( ((Vector2)x).y < ((Vector2)y).y ) return -1;
		return 0;
    }
}
