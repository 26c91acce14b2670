/*
 * Compares the equipped gun against the gun the current level needs, property by property, and
 * shows a warning or an ok mark on each of five power icons. The results are shared through static
 * fields. MissionUIView.checkType tells the start button whether to fight or to ask for a buy,
 * equip or upgrade. needUpgradePro tells the weapon screen which property to offer for upgrade.
 * Tapping an icon shows its requirement in a tip whose check button raises
 * MissionUIControler.CheckPower.
 */
using UnityEngine;
using System.Collections;
using com.lantevan.mission;

public class PowerTipsUI : MonoBehaviour
{
    public TextureRegion[] gunTypeTex;

    public TouchableObject[] powerIcons;
    public NativeTextSprite tips;
    public TouchableObject checkButton;
    private NativeTextSprite _checkButtonText;
    public TouchableObject tipsWrapper;

    public static string tipsString = string.Empty;
    /// <summary>
    /// -1 means no property; otherwise it holds the index of a failing property of the required
    /// gun.
    /// </summary>
    public static int needUpgradePro = -1;

    float[] needPower = new float[5];
    GameObject[] warningSprite = new GameObject[5];
    GameObject[] okSprite = new GameObject[5];

    void Awake()
    {
        _checkButtonText = checkButton.transform.FindChild("Text").GetComponent<NativeTextSprite>();
        // A press on the open tip closes it.
        tipsWrapper.SetDownEvent(delegate()
        {
            tipsWrapper.gameObject.SetActive(false);
            return false;
        });

        checkButton.SetClickEvent(delegate()
        {
            tipsWrapper.gameObject.SetActive(false);
            MissionUIControler.CheckPower();
        });

        // Needs at least five power icons, each with Warning and Ok children.
        for (int i = 0; i < 5; i++)
        {
            warningSprite[i] = powerIcons[i].transform.FindChild("Warning").gameObject;
            okSprite[i] = powerIcons[i].transform.FindChild("Ok").gameObject;
        }
    }

    public void CheckPower(int taskId)
    {
        needUpgradePro = -1;

        int gunId;
        MissionUIView.checkType = NeedCheckType.Ok;

        LevelBaseData data = GamingLevelData.currentLevelData;
        GunBaseData needGun = GunDataSettings.GetGunData(data.gunType);

        // Machine guns are checked against the main gun and use icon 3; other categories are
        // checked against the secondary gun and use icon 4.
        if (needGun.category == GunCategory.Machine_Gun)
        {
            gunId = UserInformation.mainGunId;
            powerIcons[4].gameObject.SetActive(false);
            powerIcons[3].gameObject.SetActive(true);
        }
        else
        {
            gunId = UserInformation.secondaryGunId;
            powerIcons[3].gameObject.SetActive(false);
            powerIcons[4].gameObject.SetActive(true);
        }

        GunBaseData gun = GunDataSettings.GetGunData(gunId);

        float[] powers = new float[5];

        float[] needPowerList = new float[5];
        int[] lvs = UserInformation.GetGunLevel(gunId);

        // Runs from property 4 down to 0, so for values set on failure the lowest failing index
        // wins; e.g. if properties 3 and 1 fail, needUpgradePro (when set) ends as 1.
        for (int i = 4; i >= 0; i--)
        {
            needPowerList[i] = needGun.GetProValue((GunProperty) i, data.gunLevel);
            bool isPowerOk = true;
            string proName = StaticData.textSettings.GUN_PRO_ARRAY[i];

            // With no data for the equipped gun, every property fails; checkType becomes Equip if
            // the required gun is owned, and Buy otherwise.
            if (gun == null)
            {
                isPowerOk = false;
                tipsString = "需要" + proName + " 为" +
                             needPowerList[i].ToString() + "的" +
                             StaticData.textSettings.GUN_CAREGORY_ARRAY[(int) needGun.category - 1];

                if (UserInformation.gunList.ContainsKey(data.gunType))
                {
                    MissionUIView.checkType = NeedCheckType.Equip;
                }
                else
                {
                    MissionUIView.checkType = NeedCheckType.Buy;
                }
            }
            else
            {
                powers[i] = gun.GetProValue((GunProperty) i, lvs);

                // For property 2 on a machine gun, a lower value passes; every other property must
                // reach the required value.
                if (i == 2 && needGun.category == GunCategory.Machine_Gun)
                {
                    isPowerOk = needPowerList[i] >= powers[i];
                }
                else
                {
                    isPowerOk = needPowerList[i] <= powers[i];
                }

                if (!isPowerOk)
                {
                    if (TutorialsControler.GetCurrentStep() > 4 && gunId == data.gunType)
                    {
                        needUpgradePro = i;
                    }

                    tipsString = "需要" + proName + " 为" +
                                 needPowerList[i].ToString() + "的" +
                                 StaticData.textSettings.GUN_CAREGORY_ARRAY[(int) needGun.category - 1];

                    // Upgrade when the required gun is the one equipped, Equip when it is owned
                    // but not equipped, and Buy when it is not owned.
                    if (UserInformation.gunList.ContainsKey(data.gunType))
                    {
                        if (data.gunType == gunId)
                        {
                            MissionUIView.checkType = NeedCheckType.Upgrade;
                        }
                        else
                        {
                            MissionUIView.checkType = NeedCheckType.Equip;
                        }
                    }
                    else
                    {
                        MissionUIView.checkType = NeedCheckType.Buy;
                    }
                }
                // If the required gun comes from an earlier region than the equipped one,
                // checkType is reset to Ok on every pass, so it ends Ok whatever the properties
                // show.
                if (needGun.region < gun.region)
                {
                    MissionUIView.checkType = NeedCheckType.Ok;
                }
            }
            warningSprite[i].SetActive(!isPowerOk);
            okSprite[i].SetActive(isPowerOk);

            TouchableObject o = powerIcons[i];
            // The copy gives each handler its own index; isPowerOk and proName are declared inside
            // the loop and are already per icon.
            int temp = i;
            o.SetClickEvent(delegate()
            {
                SoundManager.GetInstance().Play("select_task");
                // The check button appears only in the tip of a failing property.
                checkButton.gameObject.SetActive(!isPowerOk);

                tips.text = "需要" + proName + " 为" +
                             needPowerList[temp] + "的" +
                             StaticData.textSettings.GUN_CAREGORY_ARRAY[(int)needGun.category - 1];

                AnimationForCoroutine.GetPlusStringByTotal(tips,430f);

                // The tip is reparented under the tapped icon, 350 units above it.
                tipsWrapper.transform.parent = o.transform;
                tipsWrapper.transform.localPosition = new Vector3(0, 350, -5);
                tipsWrapper.gameObject.SetActive(true);

                // Tapping a failing icon replaces needUpgradePro with that icon's property.
                if (!isPowerOk && TutorialsControler.GetCurrentStep() > 4 && gunId == data.gunType)
                {
                    needUpgradePro = temp;
                }

                StartCoroutine(ShowTutorial());
            }
                );
        }
        // Gun categories are numbered from 1, so the category texture index is category - 1.
        powerIcons[0].sprite.SetImageRegion(gunTypeTex[(int)needGun.category - 1]);

        // The check button label is indexed by the final checkType.
        _checkButtonText.text = StaticData.textSettings.CHECK_TYPE_ARRAT[(int) MissionUIView.checkType];  
    }

    IEnumerator ShowTutorial()
    {
        // If any check failed, waits a frame and then shows the step 2 and 4 prompts on the check
        // button; if all checks passed at step 4, the tutorial moves on.
        if (MissionUIView.checkType != NeedCheckType.Ok)
        {
            yield return 0;
            Debug.Log("Show tutorial");
            TutorialsControler.ShowSmallTutorial(2, 2,
                PersonType.COMMANDER,
                checkButton.rectangle, delegate { });
            TutorialsControler.ShowSmallTutorial(4, 2,
                PersonType.COMMANDER,
                checkButton.rectangle, delegate { });
        }
        else if (TutorialsControler.GetCurrentStep() == 4)
        {
            TutorialsControler.NextStep();
        }
    }
}
