using UnityEngine;

/// <summary>
/// Hit points of an object that bullets can damage. ApplyDamage takes the damage, pushes the
/// object's rigidbody where it has one, and destroys the object at 0 or below.
/// </summary>
[System.Serializable]
public class DamageManager : UnityEngine.MonoBehaviour
{
    public int HP = 100;

    public virtual void ApplyDamage(int damage, Vector3 push)
    {
        HP -= damage;
        if (this.rigidbody != null)
        {
            this.rigidbody.velocity = this.rigidbody.velocity + push;
        }
        if (HP <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
