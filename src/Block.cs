/*
 * Board piece that moves itself with iTween tweens and reports back through its Action fields.
 * Each cell is one world unit, since Init writes the grid numbers straight into the position.
 * moveY and move record a target in _nextX/_nextY and start a tween only when that axis is idle.
 * iTween then calls tweenYComplete or moveComplete by name, which clear the moving flags, resync
 * the targets to where the block landed, and fire MoveDoneY or MoveDone. removeBlock shrinks and
 * spins the block, then fires Removed. Setting selected adds or removes a highlight object.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// This is the actual sprite which sits in the game arena.
/// It can move itself around and punch out.
/// </summary>
public class Block : MonoBehaviour
{
    private const float _REMOVE_TIME = 0.175f;
    private const float _REMOVE_DELAY = 0.225f;
    /// <summary>
    /// Drop timing scales with distance: a fall of 3 cells lasts 3 * 0.075 = 0.225 s after a delay
    /// of (3 - 1) * 0.015 = 0.03 s.
    /// </summary>
    private const float _DROP_TIME_PER_CELL = 0.075f;
    private const float _DROP_DELAY_PER_CELL = 0.015f;
    private const float _SWITCH_TIME = 0.2f;

    /// <summary>
    /// MoveDone fires after a move() tween, MoveDoneY after a moveY fall reaches its final target,
    /// and Removed after the shrink tween ends.
    /// </summary>
    public Action<Block> MoveDone;
    public Action<Block> MouseDown;
    public Action<Block> MoveDoneX;
    public Action<Block> MoveDoneY;
    public Action<Block> Removed;

    /// <summary>
    /// Only OnMouseDown checks this flag; tweens and the public methods ignore it.
    /// </summary>
    private bool _interactive = true;
    public bool interactive
    {
        get { return _interactive; }
        set { _interactive = value; }
    }

    /// <summary>
    /// World position on the x axis.
    /// </summary>
    public float x
    {
        get { return transform.position.x; }
        set
        {
            // transform.position returns a Vector3 struct copy, so the copy is edited and assigned
            // back; changing the returned value alone would not move the object.
            Vector3 temp = transform.position;
            temp.x = value;
            transform.position = temp;
        }
    }

    /// <summary>
    /// World position on the y axis.
    /// </summary>
    public float y
    {
        get { return transform.position.y; }
        set
        {
            Vector3 temp = transform.position;
            temp.y = value;
            transform.position = temp;
        }
    }

    public int _blockType;
    private bool _movingX;
    private bool _movingY;
    /// <summary>
    /// Cell the block is heading for, which can be further along than the tween in flight;
    /// completion handlers reset it to the landed position.
    /// </summary>
    private float _nextX;
    private float _nextY;
    private bool _selected;
    private GameObject _selectedGraphic;

    public void Init(int xIn, int yIn, int type)
    {
        _blockType = type;
        x = xIn;
        y = yIn;
        // Starting the targets at the spawn cell makes the first moveY() step down from the real
        // position.
        _nextX = xIn;
        _nextY = yIn;
        selected = false;
    }

    void OnDestroy()
    {
        // Stops every iTween on this object so a running tween does not go on calling its
        // completion method on a block being destroyed.
        iTween.Stop(gameObject);
    }

    public void cleanup()
    {

    }

    /// <summary>
    /// Unity calls this when the object's collider is clicked.
    /// </summary>
    void OnMouseDown()
    {
        if (!_interactive)
            return;

        if (MouseDown != null)
            MouseDown(this);
    }

    /// <summary>
    /// Move down one tile.
    /// </summary>
    public void moveY(int targetY = -1)
    {
        // -1 means "one more cell down" and counts from the pending target, not the current y, so
        // two calls during one fall from 5 lead to 3. A real target of -1 cannot be requested this
        // way.
        if (targetY == -1)
        {
            _nextY--;
        }
        else
        {
            _nextY = targetY;
        }

        // If a fall is already running, only _nextY is updated and no new tween starts; the fall
        // goes on to the later target when the tween in flight completes.
        if (!_movingY)
        {
            _movingY = true;

            // Example: y = 5, _nextY = 2 gives diff 3, time 0.225 s, delay 0.03 s and easeInSine;
            // a one-cell drop gets 0.075 s, no delay and linear easing.
            float diff = Mathf.Abs(y - _nextY);
            float time = diff * _DROP_TIME_PER_CELL;
            float delay = (diff - 1) * _DROP_DELAY_PER_CELL;
            string ease = "linear";
            if (diff > 1)
                ease = "easeInSine";

            // Starts from the current position so x and z stay fixed and only y is tweened.
            Vector3 tweenTarget = transform.position;
            tweenTarget.y = _nextY;
            // oncomplete names a method that iTween invokes on this GameObject when the tween
            // ends.
            Hashtable tweenData = iTween.Hash("time", time, "delay", delay, "position", tweenTarget, "easetype", ease, "oncomplete", "tweenYComplete");
            iTween.MoveTo(gameObject, tweenData);
        }
    }

    /// <summary>
    /// Move to the left/right/down/up.
    /// </summary>
    public void move(int targetX, int targetY, float time = _SWITCH_TIME, float delay = 0)
    {
        _nextX = targetX;
        _nextY = targetY;

        // If either axis is already animating, only the targets are overwritten and no tween is
        // started for them here.
        if (!_movingX && !_movingY)
        {
            _movingX = true;
            _movingY = true;

            Vector3 tweenTarget = transform.position;
            tweenTarget.y = _nextY;
            tweenTarget.x = _nextX;
            Hashtable tweenData = iTween.Hash("time", time, "delay", delay, "easetype", "easeInSine", "position", tweenTarget, "oncomplete", "moveComplete");
            iTween.MoveTo(gameObject, tweenData);
        }
    }


    /// <summary>
    /// If moveY pushed the target lower during the fall, e.g. landing at 4 while _nextY is now 3,
    /// another fall starts, and MoveDoneY waits until the block reaches 3.
    /// </summary>
    void tweenYComplete()
    {
        _movingY = false;
        if (_nextY < y)
        {
            moveY(Mathf.RoundToInt(_nextY));
            return;
        }
        // Resyncs the target to the landed position so a later moveY() steps from where the block
        // really is.
        _nextY = y;

        if (MoveDoneY != null)
            MoveDoneY(this);
    }

    void tweenXComplete()
    {
        _movingX = false;
        _nextX = x;

        if (MoveDoneX != null)
            MoveDoneX(this);
    }

    /// <summary>
    /// Ends a combined move: both axes become free and both targets match the actual position
    /// before listeners run.
    /// </summary>
    void moveComplete()
    {
        _movingX = false;
        _movingY = false;
        _nextX = x;
        _nextY = y;

        if (MoveDone != null)
            MoveDone(this);
    }


    /// <summary>
    /// Shrink and spin the block away.
    /// </summary>
    public void removeBlock(float delay = -1)
    {
        // The default of -1 selects _REMOVE_DELAY (0.225 s); passing 0 starts the removal at once.
        if (delay < 0)
        {
            delay = _REMOVE_DELAY;
        }

        // Only the scale tween has an oncomplete, so Removed fires once, and both tweens share
        // time and delay so they end together.
        Hashtable tweenData = iTween.Hash("scale", Vector3.zero, "time", _REMOVE_TIME, "delay", delay, "islocal", true, "easetype", "easeInBack", "oncomplete", "removeDone");
        iTween.ScaleTo(gameObject, tweenData);
        Vector3 spinAmount = new Vector3(0, 0, 20);
        // Random.Range with int bounds excludes the maximum, so this picks 0 or 1 and flips the z
        // spin to -20 degrees half the time.
        if (UnityEngine.Random.Range(0, 2) == 0)
            spinAmount = new Vector3(0, 0, -20);
        tweenData = iTween.Hash("rotation", spinAmount, "easetype", "easeInBack", "time", _REMOVE_TIME, "delay", delay);
        iTween.RotateTo(gameObject, tweenData);
    }

    /// <summary>
    /// Only notifies; the GameObject is not destroyed here.
    /// </summary>
    void removeDone()
    {
        if (Removed != null)
            Removed(this);
    }



    /// <summary>
    /// True while moveY or move is animating, until its completion handler runs.
    /// </summary>
    public bool movingY
    {
        get { return _movingY; }
    }

    public int type
    {
        get { return _blockType; }
    }

    public bool selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            // The highlight is created lazily, only when selecting a block that has none.
            if (value && _selectedGraphic == null)
            {
                _selectedGraphic = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.SELECTED_GRAPHIC, Vector3.zero, gameObject);
                // localPosition zero puts the highlight at its parent's origin.
                _selectedGraphic.transform.localPosition = new Vector3(0, 0, 0);
            }
            if (!value && _selectedGraphic != null)
            {
                // Unity's overloaded null check treats a destroyed object as null, so selecting
                // again later builds a new highlight.
                Destroy(_selectedGraphic);
            }
        }
    }

    //returns manhattanDist to other block
    public float distance(Block block)
    {
        // Positions are whole cells, so 1 means orthogonal neighbours: (2,3) to (3,3) gives 1,
        // (2,3) to (3,4) gives 2.
        return (Mathf.Abs(x-block.x) + Mathf.Abs(y-block.y));
    }

    /// <summary>
    /// Plain storage for graph traversal; Block itself never reads these values.
    /// </summary>
    private Block _prevBlock;
    public Block prevBlock
    {
        get { return _prevBlock; }
        set { _prevBlock = value; }
    }

    //graph helper functions for minigame
    private bool _visited = false;
    public bool visited
    {
        get { return _visited; }
        set { _visited = value; }
    }

    /// <summary>
    /// Untyped list, null until a caller assigns one.
    /// </summary>
    private ArrayList _unvisitedNeighbors;
    public ArrayList unvisitedNeighbors
    {
        get { return _unvisitedNeighbors; }
        set { _unvisitedNeighbors = value; }
    }
}
