/*
 * Creates the zombie spawn spots for a game, driven by the GamingUIControler start and finish
 * events it subscribes to in Start and unsubscribes from in OnDestroy. In normal missions it may
 * show a boss, then builds one ZombieSpot fed by the manager's spotWaves and starts it. In endless
 * mode it builds a ZombieSpot whose waves come from ZombieEndlessMode.AddGroup, and adds another
 * spot whenever ZombieEndlessMode reports a new index below zombieSpotCount, moving the previous
 * spot into _earlierSpots. On finish every tracked spot is stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieCreater : MonoBehaviour {
    private ZombieSpot _zombieSpot;
    private bool flag = true;
    private List<ZombieSpot> _earlierSpots = new List<ZombieSpot>();

    private void Start() {
        GamingUIControler.delegateOnStartGame += EventOnStartGame;
        GamingUIControler.delegateOnFinishGame += EventOnFinishGame;
    }

    private void EventOnStartGame() {
        ZombieData.init(true);
        if (ZombieSystemManager.instance.missionType == MissionSeriesType.EndlessMission) {
            StartGenerateZombieEndlessMode();
            // Assigned after the first spot is built, and with =, so it replaces any earlier
            // handler; indices at or above the manager's zombieSpotCount open no spot.
            ZombieEndlessMode.delegateAddNewSpot = (int index) => {
                if (index < ZombieSystemManager.instance.zombieSpotCount) {
                    AddNewSpot(index);
                }
            };
            return;
        } else {
            StartGenerateZombie();
        }
    }

    /// <summary>
    /// Stops every spot created this game. In endless mode earlier spots are kept in _earlierSpots.
    /// </summary>
    private void EventOnFinishGame() {
        foreach (var spot in _earlierSpots) {
            spot.StopGenerateZombie();
        }
        _earlierSpots.Clear();
        // The current spot is held apart from _earlierSpots, so it has to be stopped separately
        // here.
        _zombieSpot.StopGenerateZombie();
    }

    private void StartGenerateZombie() {
        CreateBoss();
        var zombieSpot = new GameObject("ZombieSpot").AddComponent<ZombieSpot>();
        zombieSpot.BindGenerator(ZombieAppear.Instance.AppearZombieBySpot);
        _zombieSpot = zombieSpot;
        zombieSpot.BindParams(ZombieSystemManager.instance.spotWaves);
        _zombieSpot.StartGenerateZombie();
    }

    /// <summary>
    /// The boss is shown when the series is Boss_Mission or, in any other series, when
    /// currentTaskIndex is 0; both paths use boss index 0.
    /// </summary>
    void CreateBoss() {
        if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission) {
            StartCoroutine(createBoss(0));
        } else if (GameGlobal.currentTaskIndex == 0) {
            StartCoroutine(createBoss(0));
        }
    }

    private void StartGenerateZombieEndlessMode() {
        var zombieSpot = new GameObject("ZombieSpot").AddComponent<ZombieSpot>();
        zombieSpot.BindGenerator(ZombieAppear.Instance.AppearZombieBySpot);
        _zombieSpot = zombieSpot;
        var temp = new SpotWaves();
        ZombieEndlessMode.AddGroup(temp);
        // Unlike the normal path, StartGenerateZombie is not called here; the spot gets a
        // SpotWaves that AddGroup has just given one group.
        zombieSpot.addWaveSuccess = true;
        zombieSpot.BindParams(temp);
    }

    private void AddNewSpot(int index) {
        var zombieSpot = new GameObject("ZombieSpot").AddComponent<ZombieSpot>();
        zombieSpot.BindGenerator(ZombieAppear.Instance.AppearZombieBySpot);
        // The spot being replaced is kept so EventOnFinishGame can still stop it; this runs from
        // inside AddGroup, which is entered again a few lines below.
        _earlierSpots.Add(_zombieSpot);
        _zombieSpot = zombieSpot;
        ZombieSpotInfo zombieSpotInfo = ZombieSystemManager.instance.GetZombieSpot(index);
        var temp = new SpotWaves();
        ZombieEndlessMode.AddGroup(temp);
        zombieSpot.addWaveSuccess = true;
        zombieSpot.BindParams(temp);
    }

    IEnumerator SetRewardWaveTime(Action delegateStart) {
        while (!GameFlag.CanCreateRewardWave) {
            yield return true;
        }
        ZombieSystemManager.instance.rewardWaveStartTime = Time.time;
        ZombieSystemManager.instance.duringRewardWave = true;
        ZombieSystemManager.instance.rewardWaveEnd = false;
        if (delegateStart != null) {
            delegateStart();
        }
    }

    IEnumerator createBossMissionZero() {
        if (GameGlobal.currentTaskID == 101100) {
            while (!GameFlag.CreateBossInMissionZero) {
                yield return true;
            }
            BossControl.instance.showBoss(true, 0);
        }
    }

    IEnumerator createBoss(int index) {
        GameFlag.hadBoss = true;
        Debug.LogError("Create Boss");
        BossControl.instance.showBoss(false, index);
        yield return true;
    }

    private void Update() {

    }

    private void OnDestroy() {
        GamingUIControler.delegateOnStartGame -= EventOnStartGame;
        GamingUIControler.delegateOnFinishGame -= EventOnFinishGame;
    }
}
