/// <summary>
/// State of the running battle and its end: lost by the hero's life (until a revive) or by giving
/// up, won once every zombie of the level has come and died and any boss is destroyed. Reset for
/// each battle by GameGlobal.ResetGamingData.
/// </summary>
public static class GameFlag {
	public static bool gameOverByLife;
	public static bool gameFailed;
	public static bool hasStart;
	public static bool hadBoss;
	public static bool bossDestroy;
	public static bool bossHadFirstAttack;
	private static bool _gameWin;

	/// <summary>
	/// Set directly, or reached by the rules; a combo mission also needs its combo target.
	/// </summary>
	public static bool gameWin {
		get {
			if (_gameWin) {
				return true;
			}
			if (!GameOverByNum() || (hadBoss && !bossDestroy)) {
				return false;
			}
			return GameGlobal.currentSeries != MissionSeriesType.Combo_Mission || ComboViewer.maxComboCnt >= GamingLevelData.currentLevelData.needCombo;
		}
		set {
			_gameWin = value;
		}
	}

	public static bool isGameOver {
		get {
			return gameFailed || gameWin;
		}
	}

	/// <summary>
	/// True once every zombie of the level's waves has had its turn and none is left alive; never
	/// in endless mode.
	/// </summary>
	public static bool GameOverByNum() {
		return AllZombiesAppeared() && ZombieSystemManager.instance.zombieList.Count == 0;
	}

	public static bool CanCreateRewardWave {
		get {
			return GameOverByNum();
		}
	}

	/// <summary>
	/// Mission zero's boss comes after the last of its zombies.
	/// </summary>
	public static bool CreateBossInMissionZero {
		get {
			return AllZombiesAppeared();
		}
	}

	private static bool AllZombiesAppeared() {
		if (!hasStart) {
			return false;
		}
		ZombieSystemManager manager = ZombieSystemManager.instance;
		return manager.missionType != MissionSeriesType.EndlessMission && manager.currentNumOfZombie >= manager.totalNumOfZombie;
	}

	public static void Reset() {
		gameOverByLife = false;
		gameFailed = false;
		hasStart = false;
		hadBoss = false;
		bossDestroy = false;
		bossHadFirstAttack = false;
		_gameWin = false;
	}
}
