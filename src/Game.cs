/*
 * Runs the match board. Start builds the Grid, hooks its events, the scenario win and fail events
 * and FingerGestures drags, then fires ready. Clicks and drags become selections; picking an
 * adjacent second block asks the grid to swap them and locks input by clearing allowDelete and
 * setting _busy. handleCollapseDone clears the selection and unlocks both. StartGame only works
 * after Start has created the grid, and OnDestroy undoes every subscription.
 */
using UnityEngine;
using System;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Raised at the end of Start, after the grid exists and its handlers are attached, so a
    /// listener can call StartGame.
    /// </summary>
    public Action ready;
    public Action collapseDone;

    private MetaGame _metaGame;

    private Grid _grid;
    private Block clickedBlock;
    /// <summary>
    /// True from Start until the first handleCollapseDone and again during each swap; Purge is
    /// ignored while it is set.
    /// </summary>
    private bool _busy;
    private Block _selectedBlock;
    /// <summary>
    /// The neighbour chosen to swap with _selectedBlock; it stays highlighted until
    /// cleanupSelected.
    /// </summary>
    private Block _switchBlock;

    private Vector2 _oriPos;

    private bool _paused = false;

	/// <summary>
	/// Built from the grid's size and given every match that handleMatchMade receives.
	/// </summary>
	private LightningManager _lightningManager;

	private bool _allowDelete = true;
    public bool allowDelete
    {
        // The setter stores only the flag, so setting it true does not let input through while a
        // popup is open or the game is paused.
        get { return _allowDelete && Singleton<PopupManager>.Instance.openPopupCount == 0 && !_paused; }
        set
		{
			_allowDelete = value;

		}
    }

	public bool busy
    {
        get {return _busy;}
    }

	public Grid grid
	{
		get { return _grid; }
	}
	
	void Start()
	{
        _metaGame = gameObject.AddComponent<MetaGame>();
        FingerGestures.OnGestureEvent += _HandleGestureEvent;
		// Input stays locked until the grid reports its first collapse done.
		allowDelete = false;
		_busy = true;

		_grid = new Grid();

        Singleton<ScoreManager>.Instance.ResetScores();

        // Scenario counters restart at 0 for each new Game and are raised by one in the win and
        // fail handlers.
        Singleton<VarManager>.Instance.SetVar<int>(VarName.SCENARIOS_COMPLETED, 0);
        Singleton<VarManager>.Instance.SetVar<int>(VarName.SCENARIOS_FAILED, 0);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.WIN_SCENARIO, _HandleScenarioWin);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.FAIL_SCENARIO, _HandleScenarioFail);

        // Must follow the Grid creation because it reads the grid's dimensions.
        _lightningManager = new LightningManager(_grid.levelWidth, _grid.levelHeight);

		_grid.BlockClick += handleBlockClick;
		_grid.BlockRemoved += handleBlockRemoved;
		_grid.CollapseDone += handleCollapseDone;
		_grid.SwitchSuccessfull += handleSwitchSuccess;
        _grid.MatchMade += handleMatchMade;
        _grid.BlocksSpawned += handleBlocksSpawned;
        _grid.SwitchFailed += handleSwitchFailed;

        if (ready != null)
            ready();
	}

    void OnDestroy()
    {
        // _grid is null if Start never ran, so cleanup and unsubscribing only happen for a grid
        // this component built.
        if (_grid != null)
        {
            _grid.Cleanup();
            _grid.BlockClick -= handleBlockClick;
            _grid.BlockRemoved -= handleBlockRemoved;
            _grid.CollapseDone -= handleCollapseDone;
            _grid.SwitchSuccessfull -= handleSwitchSuccess;
            _grid.MatchMade -= handleMatchMade;
            _grid.BlocksSpawned -= handleBlocksSpawned;
            _grid.SwitchFailed -= handleSwitchFailed;
        }

        if(_metaGame != null)
        {
            Destroy(_metaGame);
        }

        if(Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.WIN_SCENARIO, _HandleScenarioWin);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.FAIL_SCENARIO, _HandleScenarioFail);
        }
        // OnGestureEvent is static, so without this the delegate would keep referring to the
        // destroyed component.
        FingerGestures.OnGestureEvent -= _HandleGestureEvent;

        _grid = null;
    }

	public void StartGame()
	{
        // Does nothing before Start has run or after OnDestroy.
        if(_grid != null)
            _grid.init();
	}

    /// <summary>
    /// Manually trigger a row, column, and all purge.
    /// </summary>
    public void Purge(string purgeType)
    {
        // Purge requests are dropped while a swap or collapse is in progress.
        if (busy == false)
            _grid.Purge(purgeType);
    }

    public void pause()
    {
        // Setting _paused makes allowDelete false, so clicks and drags are ignored until resume.
        _paused = true;
        if (_metaGame != null)
            _metaGame.Pause();
    }

    public void resume()
    {
        _paused = false;
        if (_metaGame != null)
            _metaGame.Resume();
    }

    //watch for scenario success to check grid
    //for combos-to-be
    private void _HandleScenarioWin(BaseEvent e)
    {
        Singleton<VarManager>.Instance.AddToVar<int>(VarName.SCENARIOS_COMPLETED, 1);

        // Reads the raw flag rather than allowDelete, so open popups or a pause do not block this
        // check.
        if( _allowDelete )
            _grid.checkCombinations( true );
    }

    //watch for scenario failure to check grid
    //for combos-to-be
    private void _HandleScenarioFail(BaseEvent e)
    {
        Singleton<VarManager>.Instance.AddToVar<int>(VarName.SCENARIOS_FAILED, 1);

        if( _allowDelete )
            _grid.checkCombinations( true );
    }

    private void handleMatchMade(MatchStruct match)
    {
        // Both events carry the same MatchStruct as their data.
        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.MATCH_MADE, match));
        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.MINIGAME_SCORE, match));
        _lightningManager.addMatch(match);
    }

    private void handleBlocksSpawned()
    {
        cleanupSelected();
    }

	private void checkSelectedIngredients()
	{
		cleanupSelected();
	}
	
	void handleBlockClick(Block block)
	{
		if( !allowDelete )
			return;

		selectBlock( block );
	}

    /// <summary>
    /// With (2,3) selected: clicking it again deselects it, clicking (2,4) at distance 1 starts a
    /// swap, and clicking (4,3) at distance 2 moves the selection there.
    /// </summary>
    void selectBlock(Block block)
    {
        // Unity's bool conversion is false for null or destroyed blocks.
        if (_selectedBlock)
        {
            if (_selectedBlock == block)
            {
                _selectedBlock.selected = false;
                _selectedBlock = null;
            }
            else if (_selectedBlock.distance(block) == 1)
            {
                // _selectedBlock is kept here; cleanupSelected clears both blocks once the grid
                // reports back.
                allowDelete = false;
                _busy = true;
                _switchBlock = block;
                _switchBlock.selected = true;
                _grid.switchBlocks(_selectedBlock, block);
            }
            else 
            {
                _selectedBlock.selected = false;
                _selectedBlock = block;
                _selectedBlock.selected = true;

            }
        }
        else
        {
            _selectedBlock = block;
            _selectedBlock.selected = true;
        }
    }

	/// <summary>
	/// Actually delete the block.
	/// </summary>
    void removeBlock()
    {
        if (clickedBlock != null)
        {
            _grid.removeBlock(clickedBlock);
            clickedBlock = null;
        }
    }

	/// <summary>
	/// Start the collapse.
	/// </summary>
	void collapse()
	{
		_grid.collapse();
	}

	/// <summary>
	/// After a block has been removed, clear the current selection.
	/// </summary>
	void handleBlockRemoved()
	{
        cleanupSelected();
	}

	/// <summary>
	/// All elements have been shifted downwards as a result of the player removing blocks.
	/// </summary>
	public void handleCollapseDone()
	{
        cleanupSelected();

		allowDelete = true;
		_busy = false;

		if (collapseDone != null)
			collapseDone();
	}

    /// <summary>
    /// Runs after spawns, removals, successful switches and collapses, so no highlight outlives the
    /// board change that followed it.
    /// </summary>
    void cleanupSelected()
    {
        if (_switchBlock)
        {
            _switchBlock.selected = false;
            _switchBlock = null;
        }
        if (_selectedBlock)
        {
            _selectedBlock.selected = false;
            _selectedBlock = null;
        }     
    }

	private void handleSwitchSuccess()
	{
		checkSelectedIngredients();
	}

	private void handleSwitchFailed()
	{
	}

    
    /// <summary>
    /// Watch for drag gestures to swap the selected block with a neighbour.
    /// </summary>
    void _HandleGestureEvent(Gesture gesture)
    {
        // The drag's dominant axis picks the neighbour: negative x gives the left cell, positive y
        // the cell above. When the axis moves are equal neither branch runs and nothing happens.
        if(!allowDelete)
            return;

        if(_selectedBlock != null)
        {
            Block block = null;
            if (gesture is DragGesture)
            {
                DragGesture drag = (DragGesture)gesture;

                if( Mathf.Abs( drag.TotalMove.x ) > Mathf.Abs( drag.TotalMove.y ) )
                {
                    if( drag.TotalMove.x < 0 )
                    {
                        // Casting to int truncates, which is exact because block positions are
                        // whole cells.
                        block = _grid.getBlock( (int)_selectedBlock.x - 1, (int)_selectedBlock.y  );
                    }
                    else
                    {
                        block = _grid.getBlock( (int)_selectedBlock.x + 1, (int)_selectedBlock.y  );
                    }
                }

                if( Mathf.Abs( drag.TotalMove.y ) > Mathf.Abs( drag.TotalMove.x ) )
                {
                    if( drag.TotalMove.y > 0 )
                    {
                        block = _grid.getBlock( (int)_selectedBlock.x, (int)_selectedBlock.y + 1  );
                    }
                    else
                    {
                        block = _grid.getBlock( (int)_selectedBlock.x, (int)_selectedBlock.y - 1  );
                    }
                }
            }

            // The neighbour goes through selectBlock, where its distance of 1 starts a swap; a
            // null from getBlock leaves the selection as it was.
            if(block != null)
            {
                selectBlock(block);
            }
        }
    }

}
