/*
 * Switches an enemy from patrol to AI once the player comes within ZombiActivation units (50 by
 * default), checking every frame. Nothing here switches it back.
 */
using UnityEngine;

[System.Serializable]
public class CodeActivation : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (Vector3.Distance(player.position, enemy.position) <= ZombiActivation)
        {

            patrolScript.enabled = false;
            AIscript.enabled = true;
        }
    }

    public virtual void Main()
    {
    }

    public PatrolJavaScript patrolScript;
    public SoldierAI AIscript;

    public Transform enemy;
    public Transform player;

    public float ZombiActivation = 50;


}
