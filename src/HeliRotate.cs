/*
 * Moves the object 15 units/s along local z while yawing 10°/s, which traces a circle every 36 s.
 */
using UnityEngine;

[System.Serializable]
public class HeliRotate : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        gameObject.transform.Translate(0, 0, Time.deltaTime * 15);
        gameObject.transform.Rotate(0, Time.deltaTime * 10, 0);

    }

    public virtual void Main()
    {
    }
}
