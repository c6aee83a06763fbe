/*
 * Lets a gunship shoot at the player. When the player is in range and the cooldown has passed, a
 * ray is cast from Gun toward checkHitByEnemy. If the first collider it meets is tagged Player,
 * the health saved in PlayerPrefs under pHealth is lowered. Each attack also unmutes a scene audio
 * source for the firing sound.
 */
using UnityEngine;

[System.Serializable]
public class ApacheAI : UnityEngine.MonoBehaviour
{

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        // Attack runs at most once every fireRate seconds of game time while the model is closer
        // than attackDist.
        float dist = Vector3.Distance(model.position, player.position);
        if (dist < attackDist && Time.time >= nextFire)
        {
            nextFire = Time.time + fireRate;
            Attack();
            EnemySound();
        }




    }

    public virtual void Attack()
    {

        Vector3 fwd = checkHitByEnemy.transform.position - Gun.transform.position;
        RaycastHit hit = new RaycastHit();

        int randomHitChance = Random.Range(0, 5);
        // The cast has no length limit, and the first collider on the line takes the shot, so
        // anything between the gun and checkHitByEnemy blocks it.
        if (Physics.Raycast(Gun.transform.position, fwd, out hit))
        {
            Vector3 pDir = hit.point - Gun.transform.position;
            Vector3 pDir1 = Vector3.Reflect(
                pDir, hit.normal);

            Debug.DrawLine(Gun.transform.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, pDir1, Color.red);
            print(hit.collider.tag);

            if (hit.collider.tag == ("Player"))
            {
                // Level index 2 takes 1 per hit and every other level takes 0.5, so from 10 two
                // hits leave 8 or 9.
                if (Application.loadedLevel == 2)
                {
                    PlayerPrefs.SetFloat("pHealth", PlayerPrefs.GetFloat("pHealth") - 1);

                }
                else
                {
                    PlayerPrefs.SetFloat("pHealth", PlayerPrefs.GetFloat("pHealth") - 0.5f);


                }
            }

        }

    }

    public virtual void EnemySound()
    {
        GameObject.Find("EnemyFireSound").GetComponent<AudioSource>().mute = false;
    }

    public virtual void Main()
    {
    }

    public float attackDist = 100;



    public Transform player;
    public Transform target;
    public Transform checkHitByEnemy;
    public GameObject Gun;
    public Transform model;
    public GameController gameManager_var;

    /// <summary>
    /// Starts at 0, so the first attack can happen as soon as the player comes within range.
    /// </summary>
    float nextFire;
    float fireRate = 1f;
    float bulletSpeed = 10f;
    int stopMiniTankFireing = 0;
    int countBullets = 0;

    bool isMachineFire = false;
}
