/*
 * Base projectile: it caches the obstacle, zombie and missile lists once, then each frame calls
 * the MakeDamage and Move hooks and hides itself when IsDestory returns true. Subclasses run their
 * hit tests against a line through the fixed point (POSTION_X, POSTION_Y) along the bullet's up
 * direction. InitialBulletData must run before a shot deals damage, because it clears
 * _hasMadeDamage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet : BaseMonoBehaviour
{
    public GameObject explosionAnimation;
   
    protected List<Obstacle> _obs;
    protected List<Zombie> _zombieList;
    protected List<ZombieMissile> _missileList;

    protected const float POSTION_X = 0f;

    protected const float POSTION_Y = -220f;




    public float speed = 1000f;

    protected float damage = 10f;
    protected float specialValue = 30f;
    /// <summary>
    /// Starts true, so a bullet never given data through InitialBulletData deals no damage in
    /// subclasses that check this flag.
    /// </summary>
    protected bool _hasMadeDamage = true;
    public bool needHitCollision;
    protected GameObject _collisionAnimation;
    protected SpriteAnimation _collision;

    protected float _targetW;
    protected float _targetH;


    void Awake()
    {
        _obs = MapData.instance.obstacles;
        _zombieList = ZombieSystemManager.instance.zombieList;
        _missileList = ZombieSystemManager.instance.zombieMissleList;
       
        if (explosionAnimation != null)
        {
            _collisionAnimation = Instantiate(explosionAnimation) as GameObject;
            _collision = _collisionAnimation.GetComponent<SpriteAnimation>();
            _collisionAnimation.SetActive(false);

        }
    }

    void Start()
    {
       
    }

    protected virtual void Initial()
    {
        
    }

    public void InitialBulletData(float damageValue, float specialValue)
    {
        // Initial runs before _hasMadeDamage is cleared, so an override can still see whether the
        // previous shot did damage.
        Initial();
        _zombieList = ZombieSystemManager.instance.zombieList;
        _hasMadeDamage = false;
        damage = damageValue * GamingEffectData.damagePercent;
        this.specialValue = specialValue;
    }

    public void InitialBulletData(float damageValue, float specialValue, GunType type)
    {
        InitialBulletData(damageValue, specialValue);

        if (CommonTextureManager.GetBulletImage((int)type) == null)
        {
            return;
        }
        
        sprite.SetImageRegion(CommonTextureManager.GetBulletImage((int)type));
    }	

    protected virtual void MakeDamage()
    { 
      
    }

    protected virtual void Move()
    { 
    }

    /// <summary>
    /// Perpendicular distance from p to the line through (0, POSTION_Y) along transform.up. Because
    /// up is unit length, no division is needed. With up (0,1) the result is |p.x|, so p (30, 100)
    /// gives 30.
    /// </summary>
    protected float GetDistanceToLine(Vector2 p)
    {
        float XX = Mathf.Abs(transform.up.y * p.x - transform.up.x * p.y + POSTION_Y * transform.up.x);

        return XX;
    }

    protected void ShowHitCollision(Vector2 pos, bool needCircle)
    {
        if (needHitCollision)
        {
            Vector3 shotPos = new Vector3(pos.x, pos.y - 10, transform.position.z) + new Vector3(0, 0, -5);

            ExplosionPoolManager.instance.CreateHitCollision(shotPos, needCircle);
        }
    }

    protected virtual bool IsDestory()
    {
        return false;
    }

    protected bool CheckCollision(Vector2 p, float w, float h)
    {


        // Position one frame of travel back; its y is the lower bound of the hit band.
        Vector2 bracketTop = Position - Time.deltaTime * speed * (Vector2)transform.up;


        float bracketRightX = Position.x + transform.up.x * (rectangle.Size.y * 0.5f) / 2;
        float bracketRightY = Position.y + transform.up.y * (rectangle.Size.y * 0.5f) / 2;

       
        float bracketButtomY = bracketTop.y;

        // A hit needs p within half the combined widths of the shot line and a y between last
        // frame's y and a quarter of the bullet's height ahead.
        if (GetDistanceToLine(p) < (w + rectangle.Size.x) / 2 && p.y > bracketButtomY && p.y < bracketRightY)
        {
 

            return true;
        }

        return false;
    }

    // Update is called once per frame
    void Update()
    {
        // Damage is tested at the current position, before Move advances the bullet.
        MakeDamage();

        Move();
        if (IsDestory())
        {
            gameObject.SetActive(false);
        }
    }
}
