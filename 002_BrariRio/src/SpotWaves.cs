/*
 * Data holder for a spot's ZombieGroup waves plus settable waveCount and keyWave; the list object
 * itself cannot be replaced, only its contents.
 */
using System.Collections.Generic;

public class SpotWaves {
    private int _waveCount;
    private float _keyWave;

    private List<ZombieGroup> _waves = new List<ZombieGroup>();
    public List<ZombieGroup> waves {
        get { return _waves; }
    }

    public int waveCount {
        get { return _waveCount; }
        set { _waveCount = value; }
    }

    public float keyWave {
        get { return _keyWave; }
        set { _keyWave = value; }
    }
}
