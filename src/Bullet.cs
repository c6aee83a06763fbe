/*
 * Bullet that hits by raycasting rather than by collision. At Start and on every Update it casts
 * Raylength units along its forward. The first collider whose tag differs from the bullet's gets a
 * tag-matched particle effect, DamageManager damage and tag-specific handling. Helicopter and
 * airplane tags lower static health counters on HeliMainWingSpinMachineGun and add score to
 * GameController on a kill, and enemies play a death animation. The bullet is removed on any hit,
 * or after LifeTime seconds otherwise.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Parallel to HitTagLists, so entry i is the effect for tag i; if the two lengths differ, no
    /// effect is spawned.
    /// </summary>
    public UnityEngine.GameObject[] ParticleHit;
    public string[] HitTagLists;
    /// <summary>
    /// Seconds until the bullet removes itself when its ray has met nothing.
    /// </summary>
    public int LifeTime = 3;
    /// <summary>
    /// Each cast looks this far ahead, so a target up to 100 units away is hit in the same frame
    /// the ray first reaches it, before the bullet body gets there.
    /// </summary>
    public int Raylength = 100;
    public int Damage = 100;
    public int ForceHit = 1000;
    public UnityEngine.GameObject explosionPrefab;
    public UnityEngine.GameObject WoodPrefab;
    /// <summary>
    /// Every bullet's Start resets these shared counters to 0, so EnemyCounter only counts enemy
    /// hits since the most recent bullet spawned.
    /// </summary>
    [System.NonSerialized()]
    public static int EnemyCounter;
    [System.NonSerialized()]
    public static int ApacheCounter;
    [System.NonSerialized()]
    public static int AirplaneCounter;
    public int counter;
    /// <summary>
    /// Filled by RayShoot and read later by HitEnemy and both DestroyAirPlane methods, so those
    /// methods only work right after a successful cast in the same RayShoot call.
    /// </summary>
    public UnityEngine.RaycastHit hit;
    [System.NonSerialized()]
    public static bool audiobool3;
    public UnityEngine.GameObject Enemies;

    /// <summary>
    /// Applies Damage through the target's DamageManager when it has one, with a push of forward ×
    /// 50 (magnitude 50, since forward is a unit vector); targets without one take no damage.
    /// </summary>
    public virtual void HitTarget(UnityEngine.Collider collision)
    {
        if (collision.gameObject.GetComponent(typeof(DamageManager)) != null)
        {
            ((DamageManager)collision.gameObject.GetComponent(typeof(DamageManager))).ApplyDamage(this.Damage, transform.forward * 50);
        }


    }

    /// <summary>
    /// Casting once here lets a target already within Raylength of the spawn point be hit on the
    /// spawn frame. Destroy is scheduled for LifeTime (3 s by default) in case nothing is hit.
    /// </summary>
    public virtual void Start()
    {
        EnemyCounter = 0;
        ApacheCounter = 0;
        AirplaneCounter = 0;
        counter = 0;
        audiobool3 = false;

        RayShoot();
        Destroy(this.gameObject, LifeTime);

    }

    public virtual void Update()
    {
        // Casting comes before the realignment, so this frame's ray still uses the previous
        // frame's heading.
        RayShoot();
        //Aligns the bullet in the direction of velocity (As the bullet speed doesnt match with bullet direction)
        if (this.rigidbody != null)
        {
            this.transform.forward = UnityEngine.Vector3.Normalize(this.rigidbody.velocity);
        }


    }

    UnityEngine.RaycastHit TerrainHit;
    /// <summary>
    /// Picks the effect whose index matches the first equal tag in HitTagLists. A tag with no match
    /// falls back to index 0. For example, with tags {"Wood","Enemy"}, an "Enemy" hit spawns
    /// ParticleHit[1] and a "Ground" hit spawns ParticleHit[0].
    /// </summary>
    public virtual void ParticleHitted(UnityEngine.RaycastHit hit)
    {
        if (ParticleHit.Length > 0 && HitTagLists.Length == ParticleHit.Length)
        {
            int index = 0;

            for (int i = 0; i < HitTagLists.Length; i++)
            {
                if (hit.collider.tag == HitTagLists[i])
                {
                    index = i;
                    break;
                }//if
            }//for

            //Spawn Effect and destroy current one
            UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ParticleHit[index], hit.point, UnityEngine.Quaternion.identity);

            // Points the effect out of the surface along the hit normal, and it lasts 1 s.
            particleGo.transform.forward = hit.normal;

            UnityEngine.Object.Destroy(particleGo, 1);

        }
    }

    public virtual void RayShoot()
    {

        // The out parameter writes into the hit field, which the helper methods called below
        // depend on.
        if (Physics.Raycast(transform.position, transform.forward, out hit, Raylength))
        {

            if (hit.collider != null)
            {
                //Only hit other objects then the one adding this component
                if (hit.collider.tag != gameObject.tag)
                {

                    // The generic effect and damage run for every valid hit before the
                    // tag-specific checks, so a helicopter hit gets both the matched particle and
                    // the WoodPrefab spark below.
                    ParticleHitted(hit);
                    HitTarget(hit.collider);


                    // Each helicopter tag has its own static health. Every hit removes 1. When it
                    // reaches 0, the target explodes, is removed 0.1 s later, and adds 150 to the
                    // score; hits in that 0.1 s take it below 0 and score nothing more.
                    if (hit.collider.tag == "Apache")
                    {

                        // WoodPrefab serves as the impact spark on helicopters too, and each copy
                        // lasts 0.7 s.
                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                    hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        HeliMainWingSpinMachineGun.heliHealth--;

                        if (HeliMainWingSpinMachineGun.heliHealth == 0)
                        {
                            // Static flag shared by all bullets, cleared again once
                            // GameController has played a voice line, or by the next bullet's
                            // Start.
                            audiobool3 = true;
                            UnityEngine.Object.Instantiate(explosionPrefab,
                        hit.point, UnityEngine.Quaternion.identity);

                            UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
                            // This freezes the bullet's own Rigidbody, not the target's, so the
                            // bullet stops moving during its last frame.
                            rigidbody.constraints =
                                UnityEngine.RigidbodyConstraints.FreezePosition
                                | UnityEngine.RigidbodyConstraints.FreezeRotation
                                | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
                            ///as the ray will hit once as the prefab is destroyed after first collision added just to show WooD Fire
                            GameController.score = GameController.score + 150;
                        }//if hit

                    }//if apache

                    // Same steps as "Apache", but with its own counter, heliHealth1. Tag checks
                    // are exact and case-sensitive, so "Apache1" and "apache2" are different tags.
                    if (hit.collider.tag == "Apache1")
                    {

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                    hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        HeliMainWingSpinMachineGun.heliHealth1--;

                        if (HeliMainWingSpinMachineGun.heliHealth1 == 0)
                        {
                            audiobool3 = true;
                            UnityEngine.Object.Instantiate(explosionPrefab,
                        hit.point, UnityEngine.Quaternion.identity);

                            UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
                            rigidbody.constraints =
                                UnityEngine.RigidbodyConstraints.FreezePosition
                                | UnityEngine.RigidbodyConstraints.FreezeRotation
                                | UnityEngine.RigidbodyConstraints.FreezeRotationZ;

                            GameController.score = GameController.score + 150;
                        }//if hit

                    }//if apache


                    // The lower-case helicopter tags map to counters out of numeric order: apache2
                    // uses heliHealth4, apache3 uses heliHealth6 and apache4 uses heliHealth7.
                    if (hit.collider.tag == "apache2")
                    {

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                    hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        HeliMainWingSpinMachineGun.heliHealth4--;

                        if (HeliMainWingSpinMachineGun.heliHealth4 == 0)
                        {
                            audiobool3 = true;
                            UnityEngine.Object.Instantiate(explosionPrefab,
                        hit.point, UnityEngine.Quaternion.identity);

                            UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
                            rigidbody.constraints =
                                UnityEngine.RigidbodyConstraints.FreezePosition
                                | UnityEngine.RigidbodyConstraints.FreezeRotation
                                | UnityEngine.RigidbodyConstraints.FreezeRotationZ;

                            GameController.score = GameController.score + 150;
                        }//if hit

                    }//if apache


                    if (hit.collider.tag == "apache3")
                    {

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                    hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        HeliMainWingSpinMachineGun.heliHealth6--;

                        if (HeliMainWingSpinMachineGun.heliHealth6 == 0)
                        {
                            audiobool3 = true;
                            UnityEngine.Object.Instantiate(explosionPrefab,
                        hit.point, UnityEngine.Quaternion.identity);

                            UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
                            rigidbody.constraints =
                            UnityEngine.RigidbodyConstraints.FreezePosition
                                | UnityEngine.RigidbodyConstraints.FreezeRotation
                                | UnityEngine.RigidbodyConstraints.FreezeRotationZ;

                            GameController.score = GameController.score + 150;
                        }//if hit

                    }//if apache

                    if (hit.collider.tag == "apache4")
                    {

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                    hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        HeliMainWingSpinMachineGun.heliHealth7--;

                        if (HeliMainWingSpinMachineGun.heliHealth7 == 0)
                        {
                            audiobool3 = true;
                            UnityEngine.Object.Instantiate(explosionPrefab,
                        hit.point, UnityEngine.Quaternion.identity);

                            UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
                            rigidbody.constraints =
                                UnityEngine.RigidbodyConstraints.FreezePosition
                                | UnityEngine.RigidbodyConstraints.FreezeRotation
                                | UnityEngine.RigidbodyConstraints.FreezeRotationZ;

                            GameController.score = GameController.score + 150;
                        }//if hit

                    }//if apache

                    // Ground enemies take no health counter here. One ray hit is enough for
                    // HitEnemy to play the death animation and score.
                    if (hit.collider.tag == "Enemy")
                    {
                        HitEnemy();
                    }

                    // Wood only gets the spark effect, with no damage beyond the generic HitTarget
                    // call.
                    if (hit.collider.tag == "Wood")
                    {
                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                        hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);
                    }

                    // Unlike the helicopter blocks, audiobool3 is set on every jahaz hit, not only
                    // on the kill. The counter is lowered before the spark spawns, and when it
                    // reaches exactly 0, DestroyAirPlane does the explosion and scoring.
                    if (hit.collider.tag == "jahaz")
                    {
                        audiobool3 = true;
                        HeliMainWingSpinMachineGun.heliHealth2--;

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                        hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        if (HeliMainWingSpinMachineGun.heliHealth2 == 0)
                        {
                            DestroyAirPlane();
                        }

                    }

                    // jahaz1 uses heliHealth3 and DestroyAirPlane1, and its steps otherwise match
                    // jahaz.
                    if (hit.collider.tag == "jahaz1")
                    {
                        audiobool3 = true;
                        HeliMainWingSpinMachineGun.heliHealth3--;

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                        hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        if (HeliMainWingSpinMachineGun.heliHealth3 == 0)
                        {
                            DestroyAirPlane1();
                        }

                    }

                    // jahaz2 has its own counter, heliHealth5, but shares DestroyAirPlane1 with
                    // jahaz1; the two destroy methods have identical bodies.
                    if (hit.collider.tag == "jahaz2")
                    {
                        audiobool3 = true;
                        HeliMainWingSpinMachineGun.heliHealth5--;

                        UnityEngine.GameObject particleGo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WoodPrefab,
                        hit.point, UnityEngine.Quaternion.identity);
                        UnityEngine.Object.Destroy(particleGo, .7f);

                        if (HeliMainWingSpinMachineGun.heliHealth5 == 0)
                        {
                            DestroyAirPlane1();
                        }

                    }

                }//if there is a collider other than shooter

                // Any collider the ray meets ends the bullet. A hit on an object sharing the
                // bullet's tag is removed without damage or effects. The removal waits for the
                // frame's end, so the bullet is disabled to cast no more in this frame.
                Object.Destroy(gameObject);
                this.enabled = false;
            }//if there is a collider

        }//if their is a collider



    }
    /// <summary>
    /// Adds 10 score and counts the hit, then plays the target's death clip on layer 12.
    /// ClampForever holds the clip's last pose. Turning the collider off lets later rays pass
    /// through, so the same enemy is not scored again. The object is removed 5 s later.
    /// </summary>
    public virtual void HitEnemy()
    {

        EnemyCounter++;

        UnityEngine.Debug.Log("The Enemy counter is " + EnemyCounter);
        GameController.score = GameController.score + 10;
        hit.collider.gameObject.animation["Die_knocked_backward"].layer = 12;
        hit.collider.gameObject.animation["Die_knocked_backward"].wrapMode = UnityEngine.WrapMode.ClampForever;
        // At speed 0.3, a 1 s clip takes about 3.3 s, which fits inside the 5 s before removal.
        hit.collider.gameObject.animation["Die_knocked_backward"].speed = 0.3f;
        // For the last enemy the clip slows to 0.05, so a 1 s clip would take 20 s. The removal
        // timer stays at 5 s, the same as the call below.
        if (LevelSelection.LastEnemyBool == true)
        {
            hit.collider.gameObject.animation["Die_knocked_backward"].speed = 0.05f;
            UnityEngine.Object.Destroy(hit.collider.gameObject, 5);
        }
        hit.collider.gameObject.animation.Play("Die_knocked_backward", UnityEngine.PlayMode.StopAll);
        hit.collider.gameObject.collider.enabled = false;



        UnityEngine.Object.Destroy(hit.collider.gameObject, 5);

    }

    /// <summary>
    /// Explodes the plane at the current hit point and removes it 0.1 s later. It also freezes this
    /// bullet and adds 150 score.
    /// </summary>
    public virtual void DestroyAirPlane()
    {

        UnityEngine.Object.Instantiate(explosionPrefab,
                    hit.point, UnityEngine.Quaternion.identity);

        UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
        rigidbody.constraints =
            UnityEngine.RigidbodyConstraints.FreezePosition
            | UnityEngine.RigidbodyConstraints.FreezeRotation
            | UnityEngine.RigidbodyConstraints.FreezeRotationZ;

        GameController.score = GameController.score + 150;
    }


    /// <summary>
    /// Same four steps as DestroyAirPlane, used for both jahaz1 and jahaz2.
    /// </summary>
    public virtual void DestroyAirPlane1()
    {

        UnityEngine.Object.Instantiate(explosionPrefab,
                    hit.point, UnityEngine.Quaternion.identity);

        UnityEngine.Object.Destroy(hit.collider.gameObject, .1f);
        rigidbody.constraints =
            UnityEngine.RigidbodyConstraints.FreezePosition
            | UnityEngine.RigidbodyConstraints.FreezeRotation
            | UnityEngine.RigidbodyConstraints.FreezeRotationZ;

        GameController.score = GameController.score + 150;
    }

    public virtual void Main()
    {
    }
}
