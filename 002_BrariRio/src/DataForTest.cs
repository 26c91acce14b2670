/*
 * Sets up a test session on awake. It flags the game as a test, selects a task, loads default user
 * data and moves the tutorial to step 30. It then applies the level and gun ids set in the
 * inspector.
 */
using UnityEngine;

public class DataForTest : MonoBehaviour
{
    public int testTaskId = 101101;
    public int userLevel = 1;
    public int mainGun = 101101;
    public int[] mainGunLevels = new int[5];
    public int secondaryGun = 101101;
    public int[] subGunLevels = new int[5];
    public static int[] mainGunTestLevels = new int[5];
    public static int[] subGunTestLevels = new int[5];
    void Awake()
    {
        GameGlobal.isTest = true;
        GameGlobal.currentTaskID = testTaskId;
        initialTestData();
    }
    
    void initialTestData()
    {
        if (GameGlobal.isTest)
        {
            UserInformation.GetDefaultUserData();
            TutorialsControler.SetStep(30);
            UserInformation.level = userLevel;
            UserInformation.mainGunId = mainGun;
            UserInformation.secondaryGunId = secondaryGun;
            // The inspector arrays are assigned to the static fields, so other code can read the
            // test gun levels.
            subGunTestLevels = subGunLevels;
            mainGunTestLevels = mainGunLevels;
        }
    }
}
