/*
 * Makes a ghost zombie fade out and back once. Init sets full opacity and starts BeAttackControl.
 * After 3 s that coroutine makes the zombie unattackable and lowers alpha by 0.1 every 0.1 s. It
 * then waits 3.4 s, raises alpha the same way, and makes the zombie attackable again.
 */
using System.Collections;
using UnityEngine;

public class HalloweenGlostComponet : MonoBehaviour 
{
	private Zombie _zombie;
	public static HalloweenGlostComponet AttachedTo(Zombie zombie)
	{
		HalloweenGlostComponet ret = zombie.gameObject.AddComponent<HalloweenGlostComponet>();
		zombie.delegateOnActiveFlase += () =>
		{
			Destroy(ret);
		}; 
		ret.Init();
		return ret;
	} 
	 
	private Zombie zombie
	{
		get{
			if(_zombie == null)
			{
				_zombie = GetComponent<Zombie>();
			}
			return _zombie;
		}
	}
    private Sprite _sprite;
    private Sprite sprite
    {
        get
        {
            if (_sprite == null)
            {
                _sprite = GetComponent<Sprite>();
            }
            return _sprite;
        }
    }
    private float _alpha = 1; 

	private void Init()
	{
        _alpha = 1;
		sprite.meshWrapper.Color = new Color(sprite.meshWrapper.Color.r, sprite.meshWrapper.Color.g, sprite.meshWrapper.Color.b,_alpha);
        StartCoroutine("BeAttackControl");
	} 

    private IEnumerator BeAttackControl()
    { 
        yield return new WaitForSeconds(3);
        zombie.speciality.canBeAttacked = false;
        // The color is applied before each step, so the last alpha drawn is about 0.5 while _alpha
        // ends near 0.4. The fade-in loop starts by applying that value.
        while (_alpha > 0.4)
        {
            sprite.meshWrapper.Color = new Color(sprite.meshWrapper.Color.r, sprite.meshWrapper.Color.g, sprite.meshWrapper.Color.b, _alpha);
            _alpha -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(3.4f);
        // The loop stops once alpha passes 1, so the last drawn value is about 1.0.
        while (_alpha <= 1)
        {
            sprite.meshWrapper.Color = new Color(sprite.meshWrapper.Color.r, sprite.meshWrapper.Color.g, sprite.meshWrapper.Color.b, _alpha);
            _alpha += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        zombie.speciality.canBeAttacked = true;
    } 
}
