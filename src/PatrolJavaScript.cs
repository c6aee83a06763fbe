using UnityEngine;

/// <summary>
/// Walks its object along its waypoints, round and round, at speed units a second, facing where
/// it goes. CodeActivation disables it once the player is in range.
/// </summary>
[System.Serializable]
public class PatrolJavaScript : UnityEngine.MonoBehaviour
{
    public Vector3[] waypoints;
    public float speed = 2;
    private int next;

    public virtual void Update()
    {
        if (waypoints.Length == 0)
        {
            return;
        }
        Vector3 way = waypoints[next] - transform.position;
        float step = speed * Time.deltaTime;
        if (Vector3.Distance(waypoints[next], transform.position) <= step)
        {
            transform.position = waypoints[next];
            next = (next + 1) % waypoints.Length;
        }
        else
        {
            transform.position = transform.position + Vector3.Normalize(way) * step;
            transform.forward = way;
        }
    }
}
