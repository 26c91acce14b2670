/*
 * Spawns zombies for one spot through a generator delegate. BindGenerator and BindParams must run
 * before any start method. BindParams also works out the expected spawn total that the progress
 * bar and key-wave marker use. GenerateZombie plays the waves in order. For each wave,
 * CreateByWave starts one GenerateGroupZombie per group entry. The last entry to finish sets
 * _nextWave, and the wave then advances once the live zombie count falls to the wave's minimum.
 * Reward waves and endless mode each run as their own coroutine, and they use the same delegate
 * and counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieSpot : MonoBehaviour {

    private Func<ZombieSpotInfo, ZombieType,string ,Zombie> _generator;
    private ZombieSpotInfo _spotInfo;
    private SpotWaves _zombieSetting;
    /// <summary>
    /// The expected spawn total is the sum of amount × appear rate for each entry, with each
    /// product truncated. For example, 5 at rate 0.5 adds 2. Because += is used, the total builds
    /// on whatever the field already holds.
    /// </summary>
    private int _zombieAmount;
    /// <summary>
    /// CreateByWave reads waves[_currentWave], so this index moves on only after every group of the
    /// wave has finished and the wait has passed.
    /// </summary>
    private int _currentWave;
    /// <summary>
    /// Counts the group entries still spawning in the current wave. It is set from
    /// zombieTypes.Count, while CreateByWave loops over appearPositionIndex.Count, so those
    /// per-entry lists are treated as parallel.
    /// </summary>
    private int _leftZombiesPoint;
    private bool _nextWave;

    // for endless
    private bool _addWaveSuccess;

    public Action delegateAddWave;

    int _randomZombieIndex;

    public ZombieSpotInfo spotInfo {
        get {
            return _spotInfo;
        }
    }
	
  
    public void StartGenerateZombie() {
        StartCoroutine(GenerateZombie());
    }

    public void StopGenerateZombie() {
        for (int i = 0; i < _zombieSetting.waves.Count;i++ ) {
            StopAllCoroutines();
        }
    }

    public void StartGenerateRewardWave() {
        StartCoroutine(GenertateRewardZombie(_spotInfo));
    }
    public void StartGenerateZombieEndless() {
        StartCoroutine(GenerateZombieEndless(_spotInfo, _zombieSetting));
    }

    public void BindGenerator(Func<ZombieSpotInfo,ZombieType,string, Zombie> zombieGenerator) {
        _generator = zombieGenerator;
    }

    /// <summary>
    /// Stores the waves and passes the key wave's place in the progress bar as a fraction of the
    /// expected total. For example, 8 of 20 expected spawns falling before the key wave gives 0.4.
    /// With a zero total the float division gives NaN.
    /// </summary>
    public void BindParams(SpotWaves waves) {
        _zombieSetting = waves;
        for(int i = 0;i < _zombieSetting.waves.Count;i++) {
            for (int j = 0; j < _zombieSetting.waves[i].amounts.Count; j++) {
                _zombieAmount += (int)(_zombieSetting.waves[i].amounts[j] * _zombieSetting.waves[i].zombieAppearRate[j]);       
            }
        }
        int k = 0;
        // keyWave must not exceed waves.Count, or the index goes out of range.
        for (int i = 0; i < _zombieSetting.keyWave; i++) {
            for (int j = 0; j < _zombieSetting.waves[i].amounts.Count; j++) {
                k += (int)(_zombieSetting.waves[i].amounts[j] * _zombieSetting.waves[i].zombieAppearRate[j]);
            }
        }
        ProgressWrapper.InitialKeyWave((k * 1.0f) / _zombieAmount);
    }

    IEnumerator GenerateZombie() {
        // Waits one frame before reading the bound waves.
        yield return 0;
        List<ZombieGroup> waves = _zombieSetting.waves;
        while (_currentWave < waves.Count) {
            _nextWave = false;
            _leftZombiesPoint = waves[_currentWave].zombieTypes.Count;

            StartCoroutine(CreateByWave(waves));
            // The next wave waits until every group has finished and the live zombie count is no
            // higher than the wave's zombieAmountMin.
            while(!_nextWave || ZombieSystemManager.instance.zombieList.Count > waves[_currentWave].zombieAmountMin) {
                yield return 0;
            }

            // keyWave is 1-based, so wave index keyWave − 1 shows the key-wave tip and switches
            // the music.
            if (_currentWave == _zombieSetting.keyWave - 1) {
                WaveTipsControl.instance.ShowKeyWave();
                MusicManager.GetInstance().PlayMusic("music_battle_key", 1.0f);
            }
            yield return new WaitForSeconds(waves[_currentWave].appearWaitTime);
            _currentWave++;
        }
    }

    IEnumerator CreateByWave(List<ZombieGroup> waves) {

        // The group coroutines start two frames apart.
        for (int i = 0; i < waves[_currentWave].appearPositionIndex.Count; i++) {
            StartCoroutine(GenerateGroupZombie(waves[_currentWave],i));
            yield return 0;
            yield return 0;
        }
    }

    IEnumerator GenerateGroupZombie(ZombieGroup currentGroup,int i) {
       ZombieSpotInfo spot = ZombieSystemManager.instance.GetZombieSpot(currentGroup.appearPositionIndex[i]);
        int count = 0;
        while (count < currentGroup.amounts[i]) {
            // Spawning pauses while more than 30 zombies are alive or the game is over.
            while (ZombieSystemManager.instance.zombieList.Count > 30 || GameFlag.GameOverByNum() || GameFlag.gameOverByLife) {
                yield return true;
            }
            // The count and CountNum run before the appear roll, so a failed roll still uses up
            // one attempt. amounts[i] counts attempts, which matches the amount × rate total from
            // BindParams.
            count++;

            ZombieType type = currentGroup.zombieTypes[i];
            CountNum();

            // A rate that is missing or exactly 1 skips the roll. With rate 0.3, a zombie spawns
            // only when Random.value is ≤ 0.3.
            if (currentGroup.zombieAppearRate != null && currentGroup.zombieAppearRate.Count > i && currentGroup.zombieAppearRate[i] != 1) {
                float rd = UnityEngine.Random.value;
                if (rd > currentGroup.zombieAppearRate[i]) {
                    // A failed roll waits one frame instead of the spawn delay.
                    yield return 0;
                    continue;
                } 
            }
           

            string zombieID = currentGroup.IDs[i];

            // An exception from the generator is logged and the loop goes on with the next
            // attempt.
            try {
                       
    
                _generator(spot, type, zombieID);
            }
            catch(Exception e) {
                Debug.LogError("catch exception:" + e);
            }

            // Missing delay entries are filled with the defaults 1 and 3. This changes the shared
            // ZombieGroup.
            while (i >= currentGroup.minDeltaTime.Count) {
                currentGroup.minDeltaTime.Add(1);
                currentGroup.maxDeltaTime.Add(3);
            }
            ProgressWrapper.SetProgress((ZombieSystemManager.instance.currentNumOfZombie * 1.0f) / _zombieAmount);

            // The delay is min + 0.1 + (max − min) × random. With the defaults it lies between 1.1
            // and 3.1 s.
            yield return new WaitForSeconds(currentGroup.minDeltaTime[i] + 0.1f + (currentGroup.maxDeltaTime[i] - currentGroup.minDeltaTime[i]) * UnityEngine.Random.value);
        }
        // The group that brings this counter to zero lets GenerateZombie move on.
        _leftZombiesPoint--;
        if (_leftZombiesPoint <= 0) {
            _nextWave = true;
        }
    }

	/// <summary>
	/// Waits for duringRewardWave, then 3 s more. It then spawns random zombies until 42 s after
	/// rewardWaveStartTime, and finally sets rewardWaveEnd 2 s later.
	/// </summary>
	IEnumerator GenertateRewardZombie(ZombieSpotInfo spot){
        while (!ZombieSystemManager.instance.duringRewardWave)
        {
            yield return true;
        }
        yield return new WaitForSeconds(3);
        while (Time.time - ZombieSystemManager.instance.rewardWaveStartTime < 42f)
        {
            while (ZombieSystemManager.instance.zombieList.Count > 30 || GameFlag.GameOverByNum() || GameFlag.gameOverByLife)
            {
                // When the time runs out, this leaves the throttle loop, and the outer condition
                // then ends spawning.
                if (Time.time - ZombieSystemManager.instance.rewardWaveStartTime > 42f)
                {
                    break;
                }
                yield return true;
            }
            // The flag is checked again, so spawning stops if the wave is switched off early.
            if (ZombieSystemManager.instance.duringRewardWave)
            {
                // The index must be set first, because the ID and the type are both read from it
                // and so stay paired.
                setRandomZombieIndex();
                _generator(spot, GetRandomZombieType(MissionData.unlockRegion),GetRandomZombieID(MissionData.unlockRegion));
            }
            // Random.Range(5, 11) with ints gives 5 to 10, so the gaps are 0.5 to 1.0 s.
            yield return new WaitForSeconds(UnityEngine.Random.Range(5, 11) * 0.1f);
        }
        yield return new WaitForSeconds(2);
        if (!ZombieSystemManager.instance.rewardWaveEnd)
        {
            ZombieSystemManager.instance.rewardWaveEnd = true;
        }
	}

    public bool addWaveSuccess {
        set {
            _addWaveSuccess = value;
        }
        get {
            return _addWaveSuccess;
        }
    }

    /// <summary>
    /// Spawns each entry of the first group in turn, 2 s apart. It then hands the group to
    /// ZombieEndlessMode, sets the flag and removes the group, so the next call reads the following
    /// one.
    /// </summary>
    IEnumerator GenerateZombieEndless(ZombieSpotInfo spot, SpotWaves wave) {
        // This runs at once inside StartCoroutine, so the next Update sees false and does not
        // start a second copy.
        _addWaveSuccess = false;
        
        ZombieGroup currentGroup = wave.waves[0];
        for (int i = 0; i < currentGroup.zombieTypes.Count;i++) {
            int count = 0;

            ZombieType type = currentGroup.zombieTypes[i];
            // The ID is the type's numeric value followed by "1". A type whose value is 7 gives
            // "71".
            string zombieID = ((int)(type)).ToString() + "1";

		    while (count < currentGroup.amounts[i]) {
                count++;             
                _generator(spot, type, zombieID);
                CountNum();
			    yield return new WaitForSeconds(2f);
		    }

        }

        ZombieEndlessMode.AddGroup(wave);
        _addWaveSuccess = true;
        wave.waves.RemoveAt(0);
	}

    /// <summary>
    /// Adds one to the manager's shared counter. Wave mode calls it once per spawn attempt, endless
    /// mode once per spawn.
    /// </summary>
    void CountNum() {
        lock(this) {
            ZombieSystemManager.instance.currentNumOfZombie++;
        }
    }



    void Update() {
        if (ZombieSystemManager.instance.missionType == MissionSeriesType.EndlessMission && _addWaveSuccess) {
            StartGenerateZombieEndless();
        }
    }

    void setRandomZombieIndex() {
        // The int bounds give 0, 1 or 2.
        _randomZombieIndex = UnityEngine.Random.Range(0, 3);
    }

    private string GetRandomZombieID(int zoneIndex)
    {
        // Zones 1 and 2 map the index in the same way, and any other zone gets the first ID.
        switch (zoneIndex)
        {
            case 1:
                if (_randomZombieIndex == 0)
                {
                    return "10110011";
                }
                else if (_randomZombieIndex == 1)
                {
                    return "10110021";
                }
                else
                {
                    return "10110031";
                }
            case 2:
                if (_randomZombieIndex == 0)
                {
                    return "10110011";
                }
                else if (_randomZombieIndex == 1)
                {
                    return "10110021";
                }
                else
                {
                    return "10110031";
                }
            default:
                return "10110011";
        }
    }

	private ZombieType GetRandomZombieType(int zoneIndex){
        // This uses the same mapping as GetRandomZombieID, so the same index yields a type and ID
        // that belong together.
        switch (zoneIndex)
        {
            case 1:
                if (_randomZombieIndex == 0)
                {
                    return ZombieType.Normal_0_1001;
                }
                else if (_randomZombieIndex == 1)
                {
                    return ZombieType.Normal_1_1002;
                }
                else
                {
                    return ZombieType.Normal_2_1003;
                }
            case 2:
                if (_randomZombieIndex == 0)
                {
                    return ZombieType.Normal_0_1001;
                }
                else if (_randomZombieIndex == 1)
                {
                    return ZombieType.Normal_1_1002;
                }
                else
                {
                    return ZombieType.Normal_2_1003;
                }
            default:
                return ZombieType.Normal_0_1001;
        }
	}
    
}
