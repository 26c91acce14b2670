/*
 * Runs the home device screen: two horizontal lists of five cards, DeviceMadeItem production cards
 * and DeviceUpdateItem upgrade cards, plus a draggable toggle button that switches between them.
 * Awake builds both lists, places the button at its lower stop, subscribes to the
 * finish-production delegate and sets currType to the highest unlocked type. Show refreshes every
 * type through HomeUIController, slides the production cards in and starts the tutorial check.
 * MoveButton tweens the button to the stop for the chosen list and lines the list up on currType's
 * card.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DeviceUIControl : MonoBehaviour
{
    /// <summary>
    /// Static and shared; its values run 1 to 5 like the card types.
    /// </summary>
    public static DevicesType currType = DevicesType.Rampart;
    public GameObject upgradeItem;
    public GameObject produceItem;
    public GameObject madeList;
    public GameObject upgradeList;
    public TouchableObject changeButton;
    public GameObject buttonWrapper;
    private List<DeviceMadeItem> _madeItems = new List<DeviceMadeItem>();
    private List<DeviceUpdateItem> _upgradeItems = new List<DeviceUpdateItem>();
    private bool _isMadeShow = true;
    public ParticleSystem madeFinishAnimation;
    

    private void Awake()
    {

        changeButton.SetMoveEvent(obj => {
            // Dragging moves the button only vertically, clamped between y −665 and −52.
            buttonWrapper.transform.position += new Vector3(0, obj.deltaPosition.y, 0);
            if (buttonWrapper.transform.position.y > -52)
            {
                buttonWrapper.transform.position = new Vector3(-528, -52, -130);
            }
            else if (buttonWrapper.transform.position.y < -665)
            {
                buttonWrapper.transform.position = new Vector3(-528, -665, -130);
            }
        });

        changeButton.SetUpEvent( obj=> {
            // On release, a drag more than 80 units up switches to the upgrade list and more than
            // 80 down switches back. Either way MoveButton snaps the button to its stop.
            var offsetY = obj.position.y - obj.downPosition.y;
            if (_isMadeShow && offsetY > 80)
            {
                _isMadeShow = false;
                
            }
            else if (!_isMadeShow && offsetY < -80)
            {
                _isMadeShow = true;

            }
            MoveButton();
        });

        changeButton.SetClickEvent(obj =>
        {
            // Toggles only when the vertical movement is under 10 units, so drags are not treated
            // as clicks.
            if (Mathf.Abs(obj.position.y - obj.downPosition.y) < 10)
            {
                ChangeShowList();
            }
        });


        
        InitMadeItems();
        InitUpgradeItems();
        buttonWrapper.transform.position = new Vector3(-528, -665, -130);
        HomeUIController.delegateFinishMadeDevice += ShowDeviceAddAnimation;
        GetUnlockDevice();
    }

    /// <summary>
    /// Scans types 1–5 and keeps the last unlocked one. If none is unlocked, currType keeps its
    /// previous value.
    /// </summary>
    void GetUnlockDevice()
    {
        for (int i = 0; i < 5; i++)
        {
            if (UserInformation.IsDeviceUnlock(i + 1))
            {
                currType = (DevicesType)(i + 1);
            }
        }
    }

    private void ShowDeviceAddAnimation(Vector3 pos)
    {
        // Places the effect 5 units lower and 10 nearer in z; the coroutine hides it after one
        // second.
        madeFinishAnimation.transform.position = pos + new Vector3(0, -5, -10);
        StartCoroutine(ShowMadeFinshAnimation());
    }

    private IEnumerator ShowMadeFinshAnimation()
    {
        madeFinishAnimation.gameObject.SetActive(true);
        madeFinishAnimation.Emit(1);
        yield return new WaitForSeconds(1);
        madeFinishAnimation.gameObject.SetActive(false);
    }



    private IEnumerator ShowTutorial()
    {

        yield return new WaitForSeconds(0.8f);

        // For unlocked type 1 at tutorial step 6 or below, the step jumps to 7 if there is stock
        // or a running countdown, otherwise it is set to 6. Then two hints are chained on the
        // first card's produce and speed buttons before NextStep.
        if (UserInformation.IsDeviceUnlock(1)) {
            if (TutorialsControler.GetCurrentStep() <= 6)
            {
                if (UserInformation.GetDeviceAmount(1) > 0 || UserInformation.GetDeviceRefreshSeconds(1) != 0)
                {
                    TutorialsControler.SetStep(7);
                }
                else
                {
                    TutorialsControler.SetStep(6);
                }
            }

              TutorialsControler.ShowSmallTutorial(6, 2, PersonType.COMMANDER,
                  _madeItems[0].madeButton.rectangle, () =>
                  {
                      TutorialsControler.ShowSmallTutorial(6, 3, PersonType.COMMANDER,
                          _madeItems[0].speedButton.rectangle, () =>
                          {
                              TutorialsControler.NextStep();
                          });
                  });
        }
    }

    private void ChangeShowList()
    {
        _isMadeShow = !_isMadeShow;
        MoveButton();

    }

    private void MoveButton()
    {
        SoundManager.GetInstance().Play("button");
        if (!_isMadeShow)
        {
            iTween.MoveTo(buttonWrapper, new Vector3(-528, -52, -130), 0.5f);


            for (int i = 0; i < 5; i++)
            {
                // Shifts each card by 945 × (currType − 1), so currType's card lands at x −75.
                // With currType 3, card index 2 sits at −75.
                upgradeList.GetComponent<UIContainer>()[i].transform.localPosition = new Vector3(-75 + 945 * i, 0, 0) - new Vector3(945 * ((int)currType + -1), 0, 0);
            }
            
        }
        else
        {
            iTween.MoveTo(buttonWrapper, new Vector3(-528, -665, -130), 0.5f);


            for (int i = 0; i < 5; i++)
            {
                // Same alignment for production cards at 395 spacing, so currType's card lands at
                // x −355.
                madeList.GetComponent<UIContainer>()[i].transform.localPosition = new Vector3(-355 + 395 * i, 20, 0) - new Vector3(395 * ((int)currType + -1), 0, 0);
            }
        }
    }

    private void GetListPosition()
    {

    }



    public void Show()
    {
		gameObject.SetActive(true);
        SoundManager.GetInstance().Play("list_in");
		for (int i = 0; i < 5; i++)
		{
            HomeUIController.RefreshDeviceInfo((DevicesType)(i + 1));
		}

        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, 0.5f, 0, 1)); 
        for (int i = 0; i < madeList.GetComponent<UIContainer>().Count; i++)
        {
            // Each production card tweens in from 1000 units to the right of its resting place.
            iTween.MoveFrom(madeList.GetComponent<UIContainer>()[i], madeList.GetComponent<UIContainer>()[i].transform.position + new Vector3(1000, 0, 0), 0.5f);
        }
        StartCoroutine(ShowTutorial());

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    private void InitUpgradeItems()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = Instantiate(upgradeItem) as GameObject;
            go.transform.parent = upgradeList.transform;
            go.transform.localPosition = new Vector3(-75 + 945 * i, 0, 0);
            upgradeList.GetComponent<UIContainer>().AddItem(go);
            go.GetComponent<DeviceUpdateItem>().Init((DevicesType)(i + 1));
            _upgradeItems.Add(go.GetComponent<DeviceUpdateItem>());
        }
    }

    private void InitMadeItems()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = Instantiate(produceItem) as GameObject;
            go.transform.parent = madeList.transform;
            go.transform.localPosition = new Vector3(-355 + 395 * i, 20, 0);
            madeList.GetComponent<UIContainer>().AddItem(go);
            go.GetComponent<DeviceMadeItem>().Init((DevicesType)(i + 1));
            _madeItems.Add(go.GetComponent<DeviceMadeItem>());
        }

        // Places the production list at y 613 after all cards are added.
        madeList.transform.localPosition = new Vector3(0, 613, 0);
    }

    private void OnDestroy()
    {
        HomeUIController.delegateFinishMadeDevice -= ShowDeviceAddAnimation;
    }
}
