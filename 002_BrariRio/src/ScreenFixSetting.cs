/// <summary>
/// Sets the fit type of the Camera2D on the same object: Full when mockIpad is set, otherwise Root,
/// which makes ScreenFit skip fitting.
/// </summary>
public class ScreenFixSetting : UnityEngine.MonoBehaviour
{
    private bool mockIpad = false;

    private void BeforeCamera2DAwake()
    {
        Camera2D camera2D = GetComponent<Camera2D>();

        if (mockIpad)
        {
            camera2D.fitType = Camera2D.FitType.Full;
        }
        else
        {
            camera2D.fitType = Camera2D.FitType.Root;
        }
    }

    private bool isIPad()
    {
        return false;
    }

}
