/*
 * A spike attack. Awake builds stabNumber hidden stab clones in a line under stabs, each hiding
 * itself when its animation ends. Each time coolingTime has passed and the zombie list is not
 * empty, it keeps or randomly picks a target and turns stabs toward it. It then reveals the stabs
 * one by one, 0.1 s apart. Each stab hurts every zombie within 50 units as it appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[RequireComponent(typeof(Obstacle))]
public class Spikeweed : BaseMonoBehaviour {
    public GameObject stabs = null;
    public int stabNumber = 4;
    public GameObject prefabStab = null;
    private List<GameObject> stabList;
    private Obstacle _obs = null;
    private List<Zombie> _zombies = null;
    private Zombie _targetZombie = null;
    private float _t = 0;

    void Awake() {
        stabList = new List<GameObject>();
        _obs = GetComponent<Obstacle>();
        // This is the same list object as _obs.zombies, so it sees zombies that the Obstacle adds
        // or removes.
        _zombies = _obs.zombies;
        for (int i = 0; i < stabNumber; i++) {
            GameObject clone = Instantiate(prefabStab) as GameObject;
            clone.transform.parent = stabs.transform;
            // Stabs are 20 units apart starting 50 out. With 4 stabs they sit at 50, 70, 90 and
            // 110.
            clone.transform.localPosition = new Vector3(0, 50 + 20 * i, -1);
            SpriteAnimation anim = clone.GetComponent<SpriteAnimation>();
            anim.delegateSequenceEnd = clone_name => {
                anim.Stop();
                clone.SetActive(false);
            };
            clone.SetActive(false);
            stabList.Add(clone);
        }
    }

    private bool FindTarget() {
        if (_zombies.Count > 0) {
            // Keeps the current target while it is still listed, and otherwise picks one at
            // random.
            if (_zombies.Contains(_targetZombie)) {
                return true;
            } else {
                _targetZombie = _zombies[Random.Range(0, _zombies.Count)];
                return true;
            }
        } else {
            _targetZombie = null;
            return false;
        }
    }

    private IEnumerator CoroutineOnStabAppear() {
        if (!SoundManager.closeSound) {
            audio.Play();
        }
        Vector2 dir = _targetZombie.Position - Position;
        stabs.transform.up = dir;
        for(int i=0;i<stabNumber;i++) {
            // Zeroing the world rotation keeps each stab upright while its position still swings
            // with the rotated parent.
            stabList[i].transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        for (int i = 0; i < stabNumber; i++) {
            stabList[i].SetActive(true);
            stabList[i].GetComponent<SpriteAnimation>().Play();
            for (int j = 0; j < _zombies.Count; j++) {
                if (Vector2.Distance(_zombies[j].Position, stabList[i].transform.position) < 50) {
                    _zombies[j].Hurt(_obs.damage, BeAttackType.Normal, HurtSource.Others);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
        yield return 0;
    }

    void Update() {
        if (Time.time - _t > _obs.coolingTime && FindTarget()) {
            StartCoroutine(CoroutineOnStabAppear());
            _t = Time.time;
        }
    }
}
