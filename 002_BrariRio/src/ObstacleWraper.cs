/*
 * The floating placement handle. It shows the chosen device's sprite over the map with delete and
 * add buttons, and passes its position to ObstacleCreater for grid checks. Both initial overloads
 * snap a start point to the grid, add half-cell offsets for odd sizes, scale the sprite and call
 * InitialCellSize. The first overload also searches for a free spot. The buttons only set
 * ObstacleCreater's static commands, and its Update carries them out on the next frame.
 * obstacleCreater.obstacle must be set before either initial, because both read its size.
 */
using UnityEngine;

[RequireComponent(typeof(TouchableObject))]
public class ObstacleWraper : BaseMonoBehaviour {
    [HideInInspector]
    public bool deviceExist = false;
    public Sprite obstacleSprite = null;
    [HideInInspector]
    public Vector2 deltaPositon = new Vector2(0, 0);
    public Vector2 originalPosition;
    private float _color = 1;
    private int _flag = -1;
    public MapCellsCreater mapCells = null;
    public TouchableObject deleteButton = null;
    public TouchableObject addButton = null;
    public ObstacleCreater obstacleCreater = null;
    public TouchableObject mask = null;

    public void initial(TextureRegion tex, int size, bool selected = true) {
        gameObject.SetActive(true);
        originalPosition = new Vector2(-170, -60);
        originalPosition = MapData.XYToIJ(originalPosition);
        originalPosition = MapData.IJToXY((int)originalPosition.x, (int)originalPosition.y);
        // Odd sizes get a half-cell shift so the footprint is centred.
        if (obstacleCreater.obstacle.sizeI % 2 == 1) {
            originalPosition += new Vector2(0, 16);
        }
        if (obstacleCreater.obstacle.sizeJ % 2 == 1) {
            originalPosition += new Vector2(14, 0);
        }
        int a = 0;
        // Steps 56 units right. Past x 400 it moves 840 back and 64 up; for example, 390 becomes
        // 446 and then -394. Past y 400 it wraps with modulo. After 32 moves it stops and keeps
        // that spot, and InitialCellSize then tints it red if it is blocked.
        while (!obstacleCreater.CheckCellsAvailable(originalPosition)) {
            originalPosition += new Vector2(56, 0);
            if (originalPosition.x > 400) {
                originalPosition += new Vector2(-840, 64);
            }
            if (originalPosition.y > 400) {
                originalPosition = new Vector2(originalPosition.x % 400, originalPosition.y % 200);
            }
            if (a > 30) {
                break;
            }
            a++;
        }

        Position = originalPosition;

        obstacleSprite.SetImageRegion(tex);
        
        if (tex != null) {
            // Size 4 uses 28 by 20 units per cell. Other sizes use 30 per cell, so size 2 on a
            // 120-wide texture gives 0.5. Both axes divide by the width.
            if (size == 4) {
                obstacleSprite.transform.localScale = new Vector3(4 * 28f / tex.width, 4 * 20f / tex.width, 1);
            } else {
                obstacleSprite.transform.localScale = new Vector3(size * 30f / tex.width, size * 30f / tex.width, 1);
            }
        }

        obstacleCreater.InitialCellSize(Position);
        obstacleCreater.selected = selected;
        // Lifts the sprite 10 units above the wrapper origin.
        obstacleSprite.LocalPosition = new Vector2(0, 10);
        mapCells.Show();
    }

    /// <summary>
    /// Drag pickup: it snaps the touch point without searching for a free spot and always selects,
    /// so the next move events drag it.
    /// </summary>
    public void initial(TextureRegion tex, int size, Vector2 p) {
        gameObject.SetActive(true);
        originalPosition = p;
        originalPosition = MapData.XYToIJ(originalPosition);
        originalPosition = MapData.IJToXY((int)originalPosition.x, (int)originalPosition.y);
        if (obstacleCreater.obstacle.sizeI % 2 == 1) {
            originalPosition += new Vector2(0, 16);
        }
        if (obstacleCreater.obstacle.sizeJ % 2 == 1) {
            originalPosition += new Vector2(14, 0);
        }

        Position = originalPosition;

        obstacleSprite.SetImageRegion(tex);

        if (tex != null) {
            if (size == 4) {
                obstacleSprite.transform.localScale = new Vector3(4 * 28f / tex.width, 4 * 20f / tex.width, 1);
            } else {
                obstacleSprite.transform.localScale = new Vector3(size * 30f / tex.width, size * 30f / tex.width, 1);
            }
        }

        obstacleCreater.InitialCellSize(Position);
        obstacleCreater.selected = true;
        obstacleSprite.LocalPosition = new Vector2(0, 10);
        mapCells.Show();
    }

    void Awake() {
        Position = new Vector2(-170, -60);

        mask.SetDownEvent(() => {

        });

        deleteButton.SetDownEvent(() => {

        });

        addButton.SetDownEvent(() => {

        });

        // The delete and add buttons only raise flags. ObstacleCreater.Update acts on them on its
        // next frame.
        deleteButton.SetClickEvent(() => {
            SoundManager.GetInstance().Play("device_remove", 1);
            ObstacleCreater.deleteCommand = true;
            mapCells.Hide();
        });

        addButton.SetClickEvent(() => {
            // Placement is refused, with a tip, while the current footprint is blocked.
            if (!CheckIsPlaceAvailable()) {
                TipsWordsView.GetInstance().Show(StaticData.textSettings.PUT_DEVICE_FORBIDDEN, TipsColor.Red);
                return;
            }
            SoundManager.GetInstance().Play("device_put", 1);
            ObstacleCreater.addCommand = true;
            mapCells.Hide();
        });

        obstacleSprite.touchableObject.SetDownEvent(() => {
            // Touching the sprite starts a free drag with no axis lock.
            obstacleCreater.moveState = ObstacleCreater.MoveState.Free;
            obstacleCreater.selected = true;
            deltaPositon = new Vector2(0, 0);
            return false;
        });

        // Hidden until a selector calls initial.
        gameObject.SetActive(false);
    }

    public bool CheckIsPlaceAvailable() {
        return obstacleCreater.CheckCellsAvailable(Position);
    }

    /// <summary>
    /// Pulses the sprite's grey level between about 0.4 and 1 at 1 unit per second, reversing once
    /// it passes either bound.
    /// </summary>
    private void UpdateRGB() {
        if (_color > 1) {
            _flag = -1;
        } else if (_color < 0.4f) {
            _flag = 1;
        }
        _color += _flag * Time.deltaTime;
        obstacleSprite.meshWrapper.Color = new Color(_color, _color, _color, 1f);
    }

    void Update() {
        UpdateRGB();
        // Above y 170 the buttons move below the device, and otherwise they sit above it.
        if (Position.y > 170) {
            deleteButton.LocalPosition = new Vector2(-50, -50);
            addButton.LocalPosition = new Vector2(50, -50);
        } else {
            deleteButton.LocalPosition = new Vector2(-50, 50);
            addButton.LocalPosition = new Vector2(50, 50);
        }
    }
}
