using UnityEngine;

/// <summary>
/// An enemy soldier's fire, enabled by CodeActivation once the player is in range. Every interval
/// seconds a shot takes damage from pHealth and shows the blood overlay for a short moment.
/// </summary>
[System.Serializable]
public class SoldierAI : UnityEngine.MonoBehaviour
{
    public float interval = 1;
    public float damage = 10;
    private float sinceShot;
    private static float bloodUntil;

    /// <summary>
    /// GameController draws the blood overlay while this is true.
    /// </summary>
    public static bool bloodbool
    {
        get { return Time.time < bloodUntil; }
    }

    public virtual void Update()
    {
        // Bullet.HitEnemy disables a downed soldier's collider; it fires no more.
        if (!this.collider.enabled)
        {
            return;
        }
        sinceShot += Time.deltaTime;
        if (sinceShot >= interval)
        {
            sinceShot = 0;
            PlayerPrefs.SetFloat("pHealth", PlayerPrefs.GetFloat("pHealth") - damage);
            bloodUntil = Time.time + 0.2f;
        }
    }
}
