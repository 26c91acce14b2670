/*
 * One entry in the device list. initialEvent fills in the image, name and "current/max" count from
 * the assigned obstacle and wires the touch handlers. A tap that moves at most 3 units hides the
 * list and opens the wrapper at a default free spot without selecting it. A drag that turns more
 * vertical than horizontal, or whose total y movement exceeds 50, picks the device up at the touch
 * instead. Both paths set the wrapper's ObstacleCreater.obstacle before calling initial, which
 * reads that obstacle's size. obstacle, obstacleWraper and devicesWrapper must be assigned before
 * initialEvent.
 */
using UnityEngine;

public class ObstacleSelector : BaseMonoBehaviour {
    public Sprite image = null;
    public NativeTextSprite amount = null;
    public NativeTextSprite deviceName = null;
    [System.NonSerialized]
    [HideInInspector]
    public Obstacle obstacle = null;
    [System.NonSerialized]
    [HideInInspector]
    public ObstacleWraper obstacleWraper;
    [System.NonSerialized]
    [HideInInspector]
    public ButtonOnShowDevices devicesWrapper;
    private bool _selected = false;
    /// <summary>
    /// True while the gesture is still treated as scrolling the list, and cleared once the drag
    /// counts as a pickup.
    /// </summary>
    private bool _moveFirst = false;
    private Vector2 _moveDeltaPosition = Vector2.zero;

    void Awake() {
        _selected = false;
    }

    public void initialEvent() {
        TextureRegion tex = obstacle.obstacleData.image;
        image.SetImageRegion(tex);
        deviceName.text = DeviceDataSettings.GetDeviceName(obstacle.obstacleData.id);
        image.transform.localScale = GetImageScale(tex);
        amount.text = obstacle.currAmount.ToString() + "/" + obstacle.maxAmount;
        touchableObject.SetDownEvent(() => {
            // Each new touch starts as a possible scroll with no accumulated movement.
            _moveFirst = true; _moveDeltaPosition = Vector2.zero; return false;
        });
        touchableObject.SetClickEvent(wrapper => {
            Vector2 dis = wrapper.position - wrapper.downPosition;
            if (Mathf.Abs(dis.x) <= 3 && Mathf.Abs(dis.y) <= 3) {
                if (obstacle.currAmount == 0) {
                    TipsWordsView.GetInstance().Show(StaticData.textSettings.REFUEL_LACK, TipsColor.Red);
                    _moveFirst = true;
                    return;
                }
                devicesWrapper.Hide();
                obstacleWraper.obstacleCreater.obstacle = obstacle;
                obstacleWraper.initial(obstacle.obstacleData.image, obstacle.sizeJ, false);
            }
        });
        touchableObject.SetUpEvent(wrapper => {
            if (!_moveFirst) {
                devicesWrapper.Hide();
            }
        });
        touchableObject.SetMoveEvent(wrapper => {
            _moveDeltaPosition += wrapper.deltaPosition;
            if (_moveFirst) {
                // A ratio above 1 means the move is more vertical than horizontal. For example, a
                // delta of (2, 5) gives 2.5.
                if (Mathf.Abs(wrapper.deltaPosition.y / wrapper.deltaPosition.x) > 1f || _moveDeltaPosition.y > 50)
                    _moveFirst = false;
            }
            if (!_moveFirst) {
                if (obstacle.currAmount <= 0) {
                    TipsWordsView.GetInstance().Show(StaticData.textSettings.REFUEL_LACK, TipsColor.Red);
                    _moveFirst = true;
                    return;
                }
                // This runs on every move event after pickup, so the wrapper keeps following the
                // first touch.
                obstacleWraper.obstacleCreater.obstacle = obstacle;
                obstacleWraper.initial(obstacle.obstacleData.image, obstacle.sizeJ, TouchWrapper.GetTouchPositionByIndex(0));
            }
        });
    }

    void Update() {
        // Refreshed every frame, because the count changes when ObstacleCreater places or refunds
        // a device.
        amount.text = obstacle.currAmount.ToString() + "/" + obstacle.maxAmount;
        if (obstacle.currAmount == 0) {
            amount.textMesh.Color = Color.red;
        } else {
            amount.textMesh.Color = Color.white;
        }
    }

    /// <summary>
    /// Fits the longer side of the texture into 100 units without enlarging it. For example, 200×80
    /// gives 0.5, and 60×40 gives 1.67, clamped to 1.
    /// </summary>
    private Vector3 GetImageScale(TextureRegion tex) {
        if (tex == null) {
            Debug.LogError("Device image is null");
            return new Vector3(1, 1, 1);
        }
        float scale;
        if (tex.width > tex.height) {
            scale = 100f / tex.width;
        } else {
            scale = 100f / tex.height;
        }
        if (scale > 1) {
            scale = 1f;
        }
        return new Vector3(scale, scale, 1);
    }
}
