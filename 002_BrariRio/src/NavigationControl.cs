/*
 * Hides or shows the Android system navigation bar through JNI calls on the current activity's
 * decor view. Initial caches the activity, window and decor view in static fields, and only does
 * so on Android. The other methods use those cached objects. Changes to the view are posted with
 * runOnUiThread because Android views must be touched on their UI thread. HideNavigation and
 * ShowNavigation wrap that post in MainThreadRunner.Run, while SetNavState posts directly, based
 * on where a new touch lands.
 */
using UnityEngine;
public class NavigationControl : MonoBehaviour {
    const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 2;
    const int SYSTEM_UI_FLAG_FULLSCREEN = 4;
   
    private static AndroidJavaObject activityInstance;
    private static AndroidJavaObject windowInstance;
    private static AndroidJavaObject viewInstance; 
	
	public static int navFlag = 0;
	
	public delegate int GetFlag();
	public delegate void RunPtr();
	
	public static void HideNav () {
		// Passes visibility value 1 to the decor view; ShowNav passes 0, which clears all flags.
		viewInstance.Call("setSystemUiVisibility", 1);
	}
	
	public static void ShowNav () {
		viewInstance.Call("setSystemUiVisibility", 0);
	}
	
	public static int GetNav(){
		return viewInstance.Call<int>("getSystemUiVisibility");
	}
	
	public static void Initial () {
		// Off Android the cached objects stay null, which is why SetNavState and Awake check
		// viewInstance before using it.
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		// The UnityPlayer class handle is needed only to read currentActivity, so it is disposed
		// when the block ends while the fetched objects are kept.
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {			
			activityInstance = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			windowInstance = activityInstance.Call<AndroidJavaObject>("getWindow");
			viewInstance = windowInstance.Call<AndroidJavaObject>("getDecorView");
		}
	}
	
	public static void SetNavState () {
		if (viewInstance != null){
			AndroidJavaRunnable RunThis;
			// Only the first touch in the Began phase this frame is handled; the loop breaks after
			// posting.
			for(int i = 0; i < Input.touches.Length; i++){
				if(Input.touches[i].phase == TouchPhase.Began){
					Vector2 v = Camera2D.instance.camera.ScreenToWorldPoint(new Vector3(Input.touches[i].position.x, Input.touches[i].position.y, 0));
					Debug.Log("Positon"+v);
					// The touch is converted to world space with the 2D camera. World x above 425
					// shows the bar and anything else hides it: x 500 shows, x 100 hides.
					if(v.x>425){
						RunThis = new AndroidJavaRunnable(ShowNav);
					}else{
						RunThis = new AndroidJavaRunnable(HideNav);		
					}
					activityInstance.Call("runOnUiThread", RunThis);
					break;
				}
			}
		}
	}
	
	public static void HideNavigation(){
		AndroidJavaRunnable RunThis = new AndroidJavaRunnable(HideNav);
        MainThreadRunner.Run(() => {
			activityInstance.Call("runOnUiThread", RunThis);
        });
	}
	
	public static void ShowNavigation(){
		AndroidJavaRunnable RunThis = new AndroidJavaRunnable(ShowNav);
      
        MainThreadRunner.Run(() => {
			activityInstance.Call("runOnUiThread", RunThis);
        });
	}
	
    void Awake () {

        // Requires Initial first, because HideNavigation uses the cached activity.
        Initial ();
        if (viewInstance != null) {
			HideNavigation();
        }
    }
}
