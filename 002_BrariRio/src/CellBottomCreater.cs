/*
 * Builds the placement footprint shown under an obstacle being placed: a pool of 16 cell sprites
 * laid out as a grid, plus four arrow buttons that step the obstacle wrapper one cell at a time.
 * Awake creates the pool and wires the arrows, then reparents this object under the wrapper and
 * hides it. SetSize lays out the grid and moves the arrows to its edges, and SetCellState tints
 * the pool. Each arrow click moves the wrapper and undoes the move when the wrapper reports the
 * spot unavailable.
 */
using UnityEngine;

public class CellBottomCreater : BaseMonoBehaviour
{
    public TextureRegion normalCellTex;
    public TextureRegion redCellTex;

    public GameObject prefabCell;

    public GameObject obstacleWrapper;

    public Sprite[] arrows = new Sprite[4];
    /// <summary>
    /// Fixed pool of 16; SetSize indexes up to sizeI*sizeJ-1, so a grid may hold at most 16 cells,
    /// e.g. 4x4.
    /// </summary>
    private GameObject[] cells = new GameObject[16];

    /// <summary>
    /// Local centres of the laid-out cells, filled row-major by SetSize.
    /// </summary>
    private Vector2[] _position = new Vector2[16];

    private ObstacleWraper _wapper;

    void Awake()
    {
        _wapper = obstacleWrapper.GetComponent<ObstacleWraper>();

        for (int i = 0; i < 16; i++)
        {
            GameObject tmpCell = (GameObject)Instantiate(prefabCell);
            cells[i] = tmpCell;
            cells[i].transform.parent = transform;
            cells[i].SetActive(false);
        }

        // Pressing an arrow marks the obstacle as selected, locks its movement to one axis (arrows
        // 0 and 1 to Y, arrows 2 and 3 to X) and stores the negated arrow offset in the wrapper's
        // deltaPositon.
        arrows[0].touchableObject.SetDownEvent
            (
                delegate()
                {
                    this._wapper.obstacleCreater.selected = true;
                    this._wapper.obstacleCreater.moveState = ObstacleCreater.MoveState.DirectY;
                    this._wapper.deltaPositon = -1 * this.arrows[0].LocalPosition;
                    return false;
                }
            );
        arrows[1].touchableObject.SetDownEvent
            (
                delegate()
                {
                    this._wapper.obstacleCreater.selected = true;
                    this._wapper.obstacleCreater.moveState = ObstacleCreater.MoveState.DirectY;
                    this._wapper.deltaPositon = -1 * this.arrows[1].LocalPosition;
                    return false;
                }
            );
        arrows[2].touchableObject.SetDownEvent
            (
                delegate()
                {
                    this._wapper.obstacleCreater.selected = true;
                    this._wapper.obstacleCreater.moveState = ObstacleCreater.MoveState.DirectX;
                    this._wapper.deltaPositon = -1 * this.arrows[2].LocalPosition;
                    return false;
                }
            );
        arrows[3].touchableObject.SetDownEvent
            (
                delegate()
                {
                    this._wapper.obstacleCreater.selected = true;
                    this._wapper.obstacleCreater.moveState = ObstacleCreater.MoveState.DirectX;
                    this._wapper.deltaPositon = -1 * this.arrows[3].LocalPosition;
                    return false;
                }
            );

        // Clicks step the wrapper by one cell: 32 units vertically, 28 horizontally. A step is
        // undone by the opposite move when CheckCells rejects the new spot, so a rejected click
        // leaves the wrapper where it was.
        arrows[0].touchableObject.SetClickEvent(delegate()
        {
            SoundManager.GetInstance().Play("button", 1);
            Utils.Move(obstacleWrapper, 0, 32);
            if (!CheckCells())
            {
                Utils.Move(obstacleWrapper, 0, -32);
            }
        });

        arrows[1].touchableObject.SetClickEvent(delegate()
        {
            SoundManager.GetInstance().Play("button", 1);
            Utils.Move(obstacleWrapper, 0, -32);
            if (!CheckCells())
            {
                Utils.Move(obstacleWrapper, 0, 32);
            }
        });

        arrows[2].touchableObject.SetClickEvent(delegate()
        {
            SoundManager.GetInstance().Play("button", 1);
            Utils.Move(obstacleWrapper, -28, 0);
            if (!CheckCells())
            {
                Utils.Move(obstacleWrapper, 28, 0);
            }
        });

        arrows[3].touchableObject.SetClickEvent(delegate()
        {
            SoundManager.GetInstance().Play("button", 1);
            Utils.Move(obstacleWrapper, 28, 0);
            if (!CheckCells())
            {
                Utils.Move(obstacleWrapper, -28, 0);
            }
        });

        // Parented to the wrapper so the grid follows it when it moves; hidden until used.
        gameObject.SetActive(false);
        transform.parent = obstacleWrapper.transform;
    }


    /// <summary>
    /// Returns whether the wrapper's current spot is available. On failure it also shows the red
    /// "forbidden" tip, so callers only need to revert the move.
    /// </summary>
    bool CheckCells()
    {
        if (!_wapper.CheckIsPlaceAvailable())
        {
            TipsWordsView.GetInstance().Show(StaticData.textSettings.PUT_DEVICE_FORBIDDEN, TipsColor.Red);
            return false;
        }
        return true;
    }

    public void SetSize(int sizeI, int sizeJ)
    {
        // Row pitch comes from MapData.size.y, while the column pitch is fixed at 28.
        float size_y = MapData.size.y;
        // Turns off the whole pool first so cells left over from a larger previous size disappear.
        for (int i = 0; i < 16; i++)
        {
            cells[i].SetActive(false);
        }
        for (int i = 0; i < sizeI; i++)
        {
            for (int j = 0; j < sizeJ; j++)
            {
                // Centres the grid on the origin: for sizeJ = 3 the x values are -28, 0 and 28;
                // for sizeI = 2 the y values are -0.5*size_y and 0.5*size_y. Row i, column j uses
                // index i*sizeJ+j.
                _position[i * sizeJ + j] = new Vector2(-sizeJ / 2.0f * 28 + 0.5f * 28, (-sizeI / 2.0f + 0.5f) * size_y)
                    + new Vector2(28 * j, 0) + new Vector2(0, size_y * i);
                cells[i * sizeJ + j].SetActive(true);
                cells[i * sizeJ + j].transform.localPosition = new Vector3(_position[i * sizeJ + j].x, _position[i * sizeJ + j].y, 0);
            }
        }
        // Arrows sit just outside the grid: 30 units beyond the left and right edges and 40 beyond
        // the top and bottom. Index 2 is left, 0 top, 1 bottom and 3 right, matching the click
        // directions.
        arrows[2].LocalPosition = new Vector2(-sizeJ / 2.0f * 28, 0) + new Vector2(-30, 0);
        arrows[0].LocalPosition = new Vector2(0, sizeI / 2.0f * size_y) + new Vector2(0, 40);
        arrows[1].LocalPosition = new Vector2(0, -sizeI / 2.0f * size_y) + new Vector2(0, -40);
        arrows[3].LocalPosition = new Vector2(sizeJ / 2.0f * 28, 0) + new Vector2(30, 0);
    }

    /// <summary>
    /// Tints all 16 pooled cells, hidden ones included: normal texture when empty, red otherwise.
    /// </summary>
    public void SetCellState(bool isEmpty)
    {
        if (isEmpty)
        {
            for (int i = 0; i < 16; i++)
            {
                cells[i].GetComponent<Sprite>().SetImageRegion(normalCellTex);
            }
        }
        else
        {
            for (int i = 0; i < 16; i++)
            {
                cells[i].GetComponent<Sprite>().SetImageRegion(redCellTex);
            }
        }
    }
}
