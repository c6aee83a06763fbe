/*
 * Each frame, steers this object's NavMeshAgent to targetPoint's current position and plays its
 * "Run" animation.
 */
using System;
using UnityEngine;

[Serializable]
public class Nav_Script : MonoBehaviour
{
    public Transform targetPoint;

    public virtual void Update()
    {
        NavMeshAgent navMeshAgent = this.GetComponent<NavMeshAgent>();
        navMeshAgent.SetDestination(this.targetPoint.position);
        this.animation.Play("Run");
    }
}
