/*
 * These tests set up the match-3 level as the game's start does and play it through Harness taps,
 * drags and timed runs. Types reads the grid into a [column, row] array of block types.
 * HasRunOfThree and FindSwap test swaps on copies of that array, so a test can pick a pair that
 * does or does not match before touching the board. The remaining tests cover the no-move purge, a
 * block's repeated drop, tap blocking under a popup, and the score with its multiplier.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The match-3 board (Game and Grid) and the score its matches earn.
/// </summary>
public class BoardTests
{
	/// <summary>The game level as GameStateController sets it up, with the board filled (first with
	/// the given types, [row from the top, column], if any).</summary>
	static Game StartBoard(int[,] startGrid = null)
	{
		Harness.Reset(3);
		Singleton<LanguageManager>.Instance.LoadLanguage("en");
		new InitResourcesCommand().Execute();
		new InitModelCommand().Execute();
		new InitVarsCommand().Execute();
		new InitPopupsCommand().Execute();
		new InitRandomSurgeonTextCommand().Execute();
		new InitlevelsCommand().Execute();
		Game game = new GameObject("GameManager").AddComponent<Game>();
		Singleton<ScoreManager>.Instance.Init();
		Singleton<MultiplierManager>.Instance.Init();
		Harness.Run(0.1f);
		// startGrid is set only around StartGame and cleared at once, so the grid holds it just
		// for the first fill.
		game.grid.startGrid = startGrid;
		game.StartGame();
		game.grid.startGrid = null;
		// Two seconds let the fill settle; allowDelete being true means the board accepts input.
		Harness.Run(2);
		Assert.True(game.allowDelete);
		return game;
	}

	static int[,] Types(Grid grid)
	{
		// Indexed [x, y] by column and row through getBlock, unlike startGrid, which is [row from
		// the top, column].
		var types = new int[grid.levelWidth, grid.levelHeight];
		for (int x = 0; x < grid.levelWidth; x++)
			for (int y = 0; y < grid.levelHeight; y++)
				types[x, y] = grid.getBlock(x, y).type;
		return types;
	}

	static bool HasRunOfThree(int[,] t)
	{
		// Each cell is compared with the two cells before it in its column and in its row, so
		// every run of three is found from its last cell.
		for (int x = 0; x < t.GetLength(0); x++)
			for (int y = 0; y < t.GetLength(1); y++)
				if ((x >= 2 && t[x, y] == t[x - 1, y] && t[x, y] == t[x - 2, y]) || (y >= 2 && t[x, y] == t[x, y - 1] && t[x, y] == t[x, y - 2]))
					return true;
		return false;
	}

	/// <summary>The first block and its right or upper neighbour whose swap does or does not make a match.</summary>
	internal static (Block, Block) FindSwap(Grid grid, bool match)
	{
		int[,] t = Types(grid);
		for (int x = 0; x < grid.levelWidth; x++)
			for (int y = 0; y < grid.levelHeight; y++)
				foreach (var (nx, ny) in new[] { (x + 1, y), (x, y + 1) })
				{
					// Neighbours past the edge are skipped. Equal types are skipped too, since
					// swapping them changes nothing.
					if (nx >= grid.levelWidth || ny >= grid.levelHeight || t[x, y] == t[nx, ny])
						continue;
					// The swap is tried on a copy so the next candidate starts from the real
					// types.
					var swapped = (int[,])t.Clone();
					(swapped[x, y], swapped[nx, ny]) = (t[nx, ny], t[x, y]);
					if (HasRunOfThree(swapped) == match)
						return (grid.getBlock(x, y), grid.getBlock(nx, ny));
				}
		// Throws when no pair of the requested kind exists on this board.
		throw new System.Exception("no such swap on this board");
	}

	[Fact]
	public void ABoardWithNoPossibleMoveIsPurgedAndFilledAgain()
	{
		// noMove[row, x] = (x + 2 * (6 - row)) % 5. The top row is 2,3,4,0,1,2,3 and the next is
		// 0,1,2,3,4,0,1: side neighbours differ by 1 and vertical ones by 2 mod 5.
		var noMove = new int[7, 7];
		for (int row = 0; row < 7; row++)
			for (int x = 0; x < 7; x++)
				noMove[row, x] = (x + 2 * (6 - row)) % 5;

		Game game = StartBoard(noMove);

		// The board still has 49 blocks, and a matching swap now exists, so the unplayable start
		// was replaced.
		Assert.Equal(49, GameObject.Find("BlockContainer").GetComponentsInChildren<Block>().Length);
		FindSwap(game.grid, true);
	}

	[Fact]
	public void TappingABlockAndThenANeighbourThatMakesAMatchClearsAndRefillsTheBoard()
	{
		Game game = StartBoard();
		var events = Harness.Record(GameEvent.MATCH_MADE, GameEvent.MINIGAME_SCORE);
		var (first, second) = FindSwap(game.grid, true);

		// A tap selects the block and adds a SelectedGraphic clone as its child.
		Harness.Press(first.gameObject);
		Assert.True(first.selected);
		Assert.NotNull(first.transform.Find("SelectedGraphic(Clone)"));
		Harness.Press(second.gameObject);
		Harness.Run(3);

		Assert.Contains(events, e => e.type == GameEvent.MATCH_MADE);
		// Every match made is scored once.
		Assert.Equal(events.Count(e => e.type == GameEvent.MATCH_MADE), events.Count(e => e.type == GameEvent.MINIGAME_SCORE));
		// The matched blocks are destroyed; == null uses Unity's destroyed-object check.
		Assert.All(events.SelectMany(e => ((MatchStruct)e.data).blocks.Cast<Block>()), b => Assert.True(b == null));
		// After the refill, each cell's block reports the coordinates of the cell it sits in.
		for (int x = 0; x < game.grid.levelWidth; x++)
			for (int y = 0; y < game.grid.levelHeight; y++)
				Assert.Equal(new Vector2(x, y), new Vector2(game.grid.getBlock(x, y).x, game.grid.getBlock(x, y).y));
		Assert.Equal(49, GameObject.Find("BlockContainer").transform.Cast<Transform>().Count());
		// Cascades have run out: no run of three is left on the settled board.
		Assert.False(HasRunOfThree(Types(game.grid)));
		Assert.True(game.allowDelete);
	}

	[Fact]
	public void ABlockAskedToDropAgainWhileFallingFallsEveryCell()
	{
		Harness.Reset();
		Block block = new GameObject("Block").AddComponent<Block>();
		// The block starts at row 6.
		block.Init(2, 6, 0);
		int landings = 0;
		block.MoveDoneY += b => landings++;

		block.moveY();
		Harness.Run(0.05f);
		// A second call while the block is still falling extends the fall by one more cell rather
		// than restarting it: 6 becomes 4, with a single MoveDoneY.
		block.moveY();
		Harness.Run(1);

		Assert.Equal((4f, 1), (block.y, landings));
	}

	[Fact]
	public void DraggingTheSelectedBlockOntoANeighbourWithoutAMatchSwapsThemBack()
	{
		Game game = StartBoard();
		var events = Harness.Record(GameEvent.MATCH_MADE);
		var (first, second) = FindSwap(game.grid, false);
		Vector2 from = new Vector2(first.x, first.y), to = new Vector2(second.x, second.y);

		Harness.Press(first.gameObject);
		// The drag is 40 units per cell toward the neighbour, and the grid swaps the two blocks at
		// once.
		FingerGestures.FireDrag(first.gameObject, new Vector2((to.x - from.x) * 40, (to.y - from.y) * 40));
		Assert.Same(first, game.grid.getBlock((int)to.x, (int)to.y));
		Harness.Run(1);

		// With no match, after a second both are back in their cells, no match event fired and the
		// selection is cleared.
		Assert.Same(first, game.grid.getBlock((int)from.x, (int)from.y));
		Assert.Same(second, game.grid.getBlock((int)to.x, (int)to.y));
		Assert.Equal(from, new Vector2(first.x, first.y));
		Assert.Empty(events);
		Assert.False(first.selected);
		Assert.True(game.allowDelete);
	}

	[Fact]
	public void TapsDoNothingWhileAPopupIsOpen()
	{
		Game game = StartBoard();
		Block block = game.grid.getBlock(3, 3);

		GameObject popup = Singleton<PopupManager>.Instance.openPopup(PopupName.LEVEL_UP);
		// The tap is ignored while the LEVEL_UP popup is open.
		Harness.Press(block.gameObject);
		Assert.False(block.selected);

		Harness.Run(0.1f);
		Singleton<PopupManager>.Instance.closePopup(popup, false);
		// After the popup closes, the same tap selects the block.
		Harness.Press(block.gameObject);
		Assert.True(block.selected);
	}

	[Fact]
	public void MatchPointsAreMultipliedAndAFailedScenarioResetsTheMultiplier()
	{
		Harness.Reset();
		new InitModelCommand().Execute();
		new InitVarsCommand().Execute();
		new InitResourcesCommand().Execute();
		Singleton<ScoreManager>.Instance.Init();
		Singleton<MultiplierManager>.Instance.Init();
		VarManager vars = Singleton<VarManager>.Instance;
		EventManager events = Singleton<EventManager>.Instance;

		// Four 3-block matches give 400 in total and raise the multiplier to 2.
		for (int i = 0; i < 4; i++)
			events.DispatchEvent(new GameEvent(GameEvent.MINIGAME_SCORE, Match(3)));
		Assert.Equal(400, vars.GetVar<int>(VarName.SCORE));
		Assert.Equal(2, vars.GetVar<int>(VarName.MULTIPLIER));

		// (5 - 3) * 250 at x2, then the objective points.
		events.DispatchEvent(new GameEvent(GameEvent.MINIGAME_SCORE, Match(5)));
		events.DispatchEvent(new GameEvent(GameEvent.OBJECTIVE_COMPLETE));
		Assert.Equal(400 + 1000 + 1000, vars.GetVar<int>(VarName.SCORE));

		events.DispatchEvent(new GameEvent(GameEvent.FAIL_SCENARIO));
		// A failed scenario puts the multiplier back to 1, so the 4-block match scores (4 - 3) *
		// 250 = 250 on top of 2400.
		Assert.Equal(1, vars.GetVar<int>(VarName.MULTIPLIER));
		events.DispatchEvent(new GameEvent(GameEvent.MINIGAME_SCORE, Match(4)));
		Assert.Equal(2400 + 250, vars.GetVar<int>(VarName.SCORE));
	}

	/// <summary>A row of blocks of one type, as Grid reports a match.</summary>
	static MatchStruct Match(int length)
	{
		var blocks = new ArrayList();
		for (int x = 0; x < length; x++)
		{
			// Each block is made from the type-0 block resource and placed along row 0 at x, so
			// the match is a single row of one type.
			Block block = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.BLOCK_ + 0, new Vector3(), null).GetComponent<Block>();
			block.Init(x, 0, 0);
			blocks.Add(block);
		}
		return new MatchStruct(0, blocks);
	}
}
