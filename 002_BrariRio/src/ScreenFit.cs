// 与图片匹配，设置坐标和缩放系数

public class ScreenFit : UnityEngine.MonoBehaviour
{
    public SpriteFitType fitType;
    public bool isCustomAnchor;
    public UnityEngine.Vector2 localAnchorOffset = UnityEngine.Vector2.zero;
    public bool enablePositionFit;
    public bool enableScaleFit;

    /// <summary>
    /// Runs once at startup; nothing is adjusted when the shared Camera2D uses the Root fit type,
    /// and fitting only happens in play mode.
    /// </summary>
    void Start()
    {
        Camera2D camera2D = Camera2D.instance;
        if (camera2D.fitType == Camera2D.FitType.Root)
        {
            return;
        }

        if (UnityEngine.Application.isPlaying)
        {
            if (enablePositionFit)
                DoPositionFit();

            if (enableScaleFit)
                transform.localScale = new UnityEngine.Vector3(1.0f, camera2D.camera.orthographicSize * 2 / camera2D.height, 1);
        }
    }

    private void DoPositionFit()
    {
        if (isCustomAnchor)
        {
            // The anchor offset is added before fitting and stays in the resulting position.
            transform.localPosition = Camera2D.instance.FitPosition(transform.localPosition + new UnityEngine.Vector3(localAnchorOffset.x, localAnchorOffset.y, 0.0f));
        }
        // 无法获取图片大小的直接适应摄像机
        else if (renderer == null)
        {
            transform.localPosition = Camera2D.instance.FitPosition(transform.localPosition);
        }
        else
        {
            // Any other fitType leaves the position unchanged.
            switch (fitType)
            {
                // 图片中心适应规则
                case SpriteFitType.CenterFit:
                    transform.localPosition = Camera2D.instance.FitPosition(transform.localPosition);
                    break;
                case SpriteFitType.MaxEdgeFit:
                    UnityEngine.Vector2 size = renderer.bounds.size;
                    UnityEngine.Debug.Log("max edge fit:  " + size);
                    // Fits the top-right corner instead of the centre, then steps back by half the
                    // bounds so that corner lands where FitPosition put it; position (0,0) with
                    // size (4,2) fits the point (2,1).
                    UnityEngine.Vector3 topRight = transform.localPosition + new UnityEngine.Vector3(size.x / 2, size.y / 2, 0.0f);
                    topRight = Camera2D.instance.FitPosition(topRight);

                    transform.localPosition = topRight - new UnityEngine.Vector3(size.x / 2, size.y / 2, 0.0f);
                    break;
                case SpriteFitType.MinEdgeFit:
                    UnityEngine.Vector2 size2 = renderer.bounds.size;
                    // The same idea, anchored on the bottom-left corner.
                    UnityEngine.Vector3 bottomLeft = transform.localPosition - new UnityEngine.Vector3(size2.x / 2, size2.y / 2, 0.0f);
                    bottomLeft = Camera2D.instance.FitPosition(bottomLeft);

                    transform.localPosition = bottomLeft + new UnityEngine.Vector3(size2.x / 2, size2.y / 2, 0.0f);
                    break;
            }
        }
    }
}
