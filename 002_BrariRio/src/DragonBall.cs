/*
 * Flies a projectile from its spawn point to a fixed spot in 0.5 s with iTween. On completion,
 * EndOfItween swaps the ball for an explosion and hurts the hero by the stored damage. When the
 * explosion sequence ends, the object is handed back to ZombieFactory.
 */
using UnityEngine;

public class DragonBall : MonoBehaviour 
{
    public Sprite ball;
    public SpriteAnimation ballExplosion;
    private Vector3 _targetPosition = new Vector3(0, -180, -160);
	private float _damage;
	public System.Action delegateEndOfAttack;

    public void init(float damage)
    { 
        ball.gameObject.SetActive(true);
        Motion();
		ballExplosion.gameObject.SetActive (false);
		ballExplosion.delegateSequenceEnd=(string name) => {
			ZombieFactory.instance.DestroyDragonBall(this.gameObject);
		};
		_damage = damage;
    }

    private void createBall(int index)
    { 
        if (index == 4)
        { 
            ball.gameObject.SetActive(true);
            Motion();
			if(delegateEndOfAttack!=null)
			{
				delegateEndOfAttack();
			}
        }
    }

    private void Motion()
    {
        // iTween calls the "oncomplete" target by method name on this object, so renaming
        // EndOfItween stops the hit from happening.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", _targetPosition, "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "EndOfItween"));
    }

    private void EndOfItween()
    {
        ball.gameObject.SetActive(false);
        ballExplosion.gameObject.SetActive(true);
        ballExplosion.Play();
			GamingUIControler.HeroHurt (_damage);
    }


 
}
