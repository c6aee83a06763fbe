/*
 * Flies the object in a circle, moving 25 units/s along local −x while yawing +10°/s, so one loop
 * takes 36 s.
 */
using UnityEngine;

[System.Serializable]
public class Airplanemovement1 : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        gameObject.transform.Translate(-Time.deltaTime * 25, 0, 0);
        gameObject.transform.Rotate(0, Time.deltaTime * 10, 0);

    }

    public virtual void Main()
    {
    }
}
