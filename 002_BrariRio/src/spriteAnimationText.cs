/*
 * On tap, moves a prefab instance to (0, 0, -100). The instance is created on first access through
 * the sprite property and reused afterwards.
 */
using UnityEngine;

public class spriteAnimationText : MonoBehaviour {
    private GameObject _sprte;
    private GameObject sprite
    {
        get {
            if (_sprte == null)
            {
                _sprte = Instantiate(PrefabAssetManager.Load("Local/MenuBuilding/Tst",typeof(GameObject))) as GameObject;
            }
            return _sprte;
        }
    }
    private TouchableObject _touch;

    void Start()
    {
        _touch = GetComponent<TouchableObject>();
        _touch.SetClickEvent(obj =>
        {
            sprite.transform.position = new Vector3(0, 0, -100);
            
        });
    }
    

}
