/*
 * GunFamily is 0-based, one below GunCategory's value for the same kind; GunPropertyName matches
 * GunProperty from 0 to 4.
 */
namespace com.lantevan.gun
{
    public enum GunFamily
    {
        machineGun = 0,
        flameGun = 1,
        groundGun = 2,
        laserGun = 3,
    }

    public enum GunPropertyName
    {
        Damage = 0,
        FireRate = 1,
        Reload = 2,
        ClipSize = 3,
        Range = 4,
    }
}
