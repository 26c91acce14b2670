using UnityEngine;

/// <summary>
/// This is an empty marker type with no state.
/// </summary>
public class ZombieAttackBehaviour  {
    /// <summary>
    /// 普通
    /// </summary>
    public ZombieAttackBehaviour() {

    }
}
