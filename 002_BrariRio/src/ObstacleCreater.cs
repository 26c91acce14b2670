/*
 * Handles placing a device on the map. Start clones the global map editor under the ground object
 * and builds MapData from it. It also registers each preset obstacle as a Friend cell, so those
 * cells block placement later. While a device is selected, dragging snaps the wrapper and its cell
 * background to the grid, and tints them red when the footprint is blocked. The static add and
 * delete flags, set by the wrapper's buttons, are consumed once in Update, which places or refunds
 * the device and then clears the shared state through EventAfterDown. When the game starts, the
 * component deactivates itself.
 */
using UnityEngine;
using System.Collections;
using GAF;
using GAF.Core;
using System.Collections.Generic;

public class ObstacleCreater : BaseMonoBehaviour {
    public enum MoveState {
        Free,
        DirectX,
        DirectY
    }
    /// <summary>
    /// Set by the wrapper's add button and cleared by Update after one placement attempt. Because
    /// it is static, every instance shares it.
    /// </summary>
    public static bool addCommand = false;
    public static bool deleteCommand = false;
    /// <summary>
    /// Cleared in Start and in OnDestroy, because static fields keep their values across scene
    /// loads.
    /// </summary>
    public static Obstacle protectDevice = null;
    public GameObject background = null;
    public GameObject downAnimation = null;
    [HideInInspector]
    public ZombieEvilMapEditor mapEditor = null;
    [HideInInspector]
    public Obstacle obstacle = null;
    [HideInInspector]
    public bool selected = false;
    public ObstacleWraper obstacleWrapper = null;
    public CellBottomCreater cellBg = null;
    public GameObject effectRadius = null;
    public ButtonOnShowDevices devices = null;
    /// <summary>
    /// Free follows the touch on both axes. DirectY keeps the wrapper's x and follows only the
    /// touch's y, and DirectX keeps its y and follows only the touch's x.
    /// </summary>
    public MoveState moveState = MoveState.Free;
    /// <summary>
    /// Last snapped cell position. CheckCellsAvailable also overwrites it with the point it tested,
    /// and it is reset to zero after each add or delete.
    /// </summary>
    private Vector2 _currentPosition = Vector2.zero;
    /// <summary>
    /// False after a drag ends over a blocked footprint, which makes the up handler send the
    /// wrapper back to originalPosition.
    /// </summary>
    private bool _isEmpty = false;
    private MapData map = null;

    void Start() {
        GamingUIControler.delegateOnStartGame += StartGame;
        // The static flags are reset here so a command left over from an earlier scene is not run
        // on the first Update.
        protectDevice = null;
        obstacleWrapper.gameObject.SetActive(true);
        moveState = MoveState.Free;
        addCommand = false;
        deleteCommand = false;
        downAnimation.transform.localScale = new Vector3(2, 2, 1);
        // Hides the landing effect when its sequence ends, so it shows only once per placement.
        downAnimation.GetComponent<SpriteAnimation>().delegateSequenceEnd = obj => {
            downAnimation.SetActive(false);
        };

        background = GameObject.FindGameObjectWithTag("ground");

        Camera2D c = Camera2D.instance;
        // Ratio of the camera's visible world height to Camera2D.height. Vertical constants below,
        // such as 240 and 16, are multiplied by it.
        float heightScale = c.camera.orthographicSize * 2 / c.height;

        ZombieEvilMapEditor ed = GameGlobal.mapEditor;
        // Works on a clone, so changes to its objects leave GameGlobal.mapEditor itself untouched.
        mapEditor = ((GameObject)(GameObject.Instantiate(ed.gameObject))).GetComponent<ZombieEvilMapEditor>();
        mapEditor.transform.parent = background.transform;
        mapEditor.transform.position = new Vector3(0, 0, 100);

        GameObject geo = mapEditor.mapObject;
        geo.AddComponent<ScreenFit>();
        geo.GetComponent<ScreenFit>().enableScaleFit = true;

        // MapData must exist before the loop below, because AddObstacle and CheckCellsAvailable
        // read map.cells.
        map = MapData.instance.InitialData(mapEditor, heightScale);

        Sprite s = obstacleWrapper.obstacleSprite;

        _currentPosition = Vector2.zero;
        for (int i = 0; i < mapEditor.obstacleList.Count; i++) {
            Obstacle o = mapEditor.obstacleList[i];

            o.initialData(0);
            // Preset obstacles cannot be touched. Registering them as Friend makes
            // CheckCellsAvailable reject their cells, since it accepts only Empty.
            o.touchableObject.isTouchAble = false;
            map.AddObstacle(o, CellStatus.Friend);

            o.SetExactlyPosition(o.Position);
        }

        touchableObject.SetClickEvent(wrapper => {

        });

        touchableObject.SetMoveEvent(wrapper => {
            // Touches outside x ±427 or y ±240·heightScale are ignored, so the last snapped
            // position stays.
            if (wrapper.position.x > 427f || wrapper.position.x < -427f || wrapper.position.y > 240f * heightScale || wrapper.position.y < -240f * heightScale) {
                return;
            }
            if (selected) {
                effectRadius.gameObject.SetActive(true);
                _isEmpty = true;
                if (s.meshWrapper.Color != new Color(1, 1, 1, 0.8f)) {
                    s.meshWrapper.Color = new Color(1, 1, 1, 0.8f);
                }
                Vector2 ij;
                if (moveState == MoveState.Free) {
                    // bottomOffset moves the point from the sprite to its footprint before
                    // converting it to a grid cell.
                    ij = MapData.XYToIJ(wrapper.position + obstacle.bottomOffset);
                } else if (moveState == MoveState.DirectY) {
                    ij = MapData.XYToIJ(new Vector2(obstacleWrapper.Position.x, wrapper.position.y) + obstacle.bottomOffset + obstacleWrapper.deltaPositon);
                } else {
                    ij = MapData.XYToIJ(new Vector2(wrapper.position.x, obstacleWrapper.Position.y) + obstacle.bottomOffset + obstacleWrapper.deltaPositon);
                }
                _currentPosition = MapData.IJToXY((int)ij.x, (int)ij.y);
                // Odd sizes shift the snapped point by half a cell so the footprint is centred.
                // For example, sizeI 3 and sizeJ 1 add 16·heightScale up and 14 to the right.
                if (obstacle.sizeI % 2 == 1) {
                    _currentPosition += new Vector2(0, 16f * heightScale);
                }
                if (obstacle.sizeJ % 2 == 1) {
                    _currentPosition += new Vector2(14f, 0);
                }
                cellBg.transform.position = new Vector3(_currentPosition.x, _currentPosition.y, -149);
                // The wrapper is drawn at z -150 and the cell background at -149, and effectRadius
                // sits one unit in front of the background.
                obstacleWrapper.transform.position = new Vector3(_currentPosition.x - obstacle.bottomOffset.x, _currentPosition.y - obstacle.bottomOffset.y, -150);
                effectRadius.transform.position = cellBg.transform.position + new Vector3(0, 0, -1);
                // The snapped point minus bottomOffset is passed, and CheckCellsAvailable adds
                // bottomOffset back, so the same cell is tested.
                if (!CheckCellsAvailable(_currentPosition - obstacle.bottomOffset)) {
                    _isEmpty = false;
                    s.meshWrapper.Color = Color.red;
                    cellBg.SetCellState(false);
                } else {
                    cellBg.SetCellState(true);
                }
            }
        });

        touchableObject.SetUpEvent(wrapper => {
            // Only a release after a selected drag does anything. A blocked spot returns the
            // wrapper to originalPosition, and the cells are then re-checked there.
            if (selected) {
                if (!_isEmpty) {
                    obstacleWrapper.Position = obstacleWrapper.originalPosition;
                }
                InitialCellSize(obstacleWrapper.Position);
                s.meshWrapper.Color = Color.white;
                effectRadius.gameObject.SetActive(false);
                _isEmpty = true;
                selected = false;
            } else {
            }
        });
    }

    void StartGame() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Tests a footprint of sizeI by sizeJ cells centred on the cell under p + bottomOffset, using
    /// integer halves. For example, sizeI 3, sizeJ 2 at cell (5,10) tests rows 4–6 and columns
    /// 9–10. It returns false for any cell outside the 15 by 31 grid or not Empty. It also stores p
    /// in _currentPosition.
    /// </summary>
    public bool CheckCellsAvailable(Vector2 p) {
        _currentPosition = p;
        Vector2 ij = MapData.XYToIJ(p + obstacle.bottomOffset);
        for (int i = 0; i < obstacle.sizeI; i++) {
            for (int j = 0; j < obstacle.sizeJ; j++) {
                if (ij.x + i - obstacle.sizeI / 2 >= 0 && ij.y + j - obstacle.sizeJ / 2 >= 0 && ij.x + i - obstacle.sizeI / 2 < 15 && ij.y + j - obstacle.sizeJ / 2 < 31) {
                    if (map.cells[(int)ij.x + i - obstacle.sizeI / 2, (int)ij.y + j - obstacle.sizeJ / 2] != CellStatus.Empty) {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }
        return true;
    }

    public void InitialCellSize(Vector2 pos) {
        cellBg.gameObject.SetActive(true);
        cellBg.SetSize(obstacle.sizeI, obstacle.sizeJ);
        // Scales the radius so its width is 2·attackRegion/235 and its height 2·attackRegion/190.
        // For example, attackRegion 94 gives 0.8 by about 0.99.
        effectRadius.transform.localScale = new Vector3(obstacle.attackRegion * 2f / 235f, obstacle.attackRegion * 2f / 190f, 1);
        cellBg.transform.position = new Vector3(pos.x, pos.y, obstacleWrapper.transform.position.z + 1);
        if (!CheckCellsAvailable(pos)) {
            _isEmpty = false;
            obstacleWrapper.obstacleSprite.meshWrapper.Color = Color.red;
            cellBg.SetCellState(false);
        } else {
            cellBg.SetCellState(true);
        }
    }

    /// <summary>
    /// Shows and plays the landing effect. The delegate set in Start hides it again when its
    /// sequence ends.
    /// </summary>
    private IEnumerator ShowDownAnimation() {
        downAnimation.SetActive(true);
        downAnimation.GetComponent<SpriteAnimation>().Play();
        yield return new WaitForSeconds(0.5f);
    }

    void Update() {
        if (addCommand) {
            int a = obstacle.currAmount;
            // deviceExist means the wrapper holds an existing device being moved, which is reused
            // below. Refunding first makes the later decrement net zero: currAmount 0 becomes 1
            // and then 0 again, and putDeviceAmount is unchanged.
            if (obstacleWrapper.deviceExist) {
                obstacle.currAmount += 1;
                NoticeAndActivityData.putDeviceAmount--;
            }
            if (obstacle.currAmount > 0) {
                Obstacle o;

                if (!obstacleWrapper.deviceExist) {
                    // A new device is instantiated from the selected obstacle and wrapped.
                    o = ((GameObject)(GameObject.Instantiate(obstacle.gameObject))).GetComponent<Obstacle>();
                    o.wrapper = obstacleWrapper;
                    o.transform.parent = background.transform;
                } else {
                    o = obstacle;
                    obstacle.gameObject.SetActive(true);
                }

                // Starts 10 units above the target and tweens down in 0.2 s. z comes from the
                // footprint's lower edge divided by 10, so devices lower on screen get a smaller
                // z.
                o.transform.position = new Vector3(obstacleWrapper.Position.x, obstacleWrapper.Position.y + 10f, (_currentPosition.y - o.rectangle.Size.y / 2) / 10f);
                iTween.MoveTo(o.gameObject, iTween.Hash("y", o.Position.y - 10f, "time", 0.2f, "easetype", iTween.EaseType.easeOutElastic));
                // Scorpion devices are registered as Trap cells, and all others as Friend.
                if (o.obstacleData.id == DevicesType.Scorpion) {
                    map.AddObstacle(o, CellStatus.Trap);
                } else {
                    map.AddObstacle(o, CellStatus.Friend);
                }

                downAnimation.transform.position = o.transform.position + new Vector3(0, -1f * o.rectangle.Size.y / 2, -10f);
                obstacle.currAmount--;
                NoticeAndActivityData.putDeviceAmount++;
                DataAnalysis.UseDevice(obstacle.obstacleData.id.ToString());
                UserInformation.AddAchievement(AchievementType.PutDevice, 1);

                EventAfterDown();

                StartCoroutine(ShowDownAnimation());
            } else {
                // With no stock left, only a tip is shown, and the wrapper is still dismissed.
                TipsWordsView.GetInstance().Show(StaticData.textSettings.REFUEL_LACK, TipsColor.Red);
                EventAfterDown();
            }
            addCommand = false;
        }
        if (deleteCommand) {
            int a = obstacle.currAmount;
            // Deleting refunds a device that was already on the map. A device that was never
            // placed is simply dismissed.
            if (obstacleWrapper.deviceExist) {
                obstacle.currAmount += 1;
                NoticeAndActivityData.putDeviceAmount--;
            }
            EventAfterDown();
            deleteCommand = false;
            _currentPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// Ends a placement session: it drops the selected obstacle, hides the wrapper and cell
    /// background, and shows the device list again.
    /// </summary>
    private void EventAfterDown() {
        obstacle = null;
        obstacleWrapper.deviceExist = false;
        cellBg.gameObject.SetActive(false);
        obstacleWrapper.gameObject.SetActive(false);
        selected = false;
        devices.Show();
        _currentPosition = Vector2.zero;
    }

    void OnDestroy() {
        // Unsubscribes from the static delegate, which would otherwise still point at this
        // destroyed object. It also clears the MapData singleton built in Start.
        GamingUIControler.delegateOnStartGame -= StartGame;
        MapData.instance = null;
        protectDevice = null;
    }
}
