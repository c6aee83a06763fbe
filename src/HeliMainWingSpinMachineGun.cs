/*
 * Spins two fan objects every frame and holds static counters and flags that every instance and
 * any other script share. Start resets the counters: eight of them to 12 and heliHealth8 to 2.
 * Update then sets heliHealth8 back to 2 on every frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HeliMainWingSpinMachineGun : MonoBehaviour
{
    public GameObject backFan;

    public GameObject topfan;

    public float wingsSpeed;

    public GameObject heliMuzzelFlash;

    private GameObject prefebgunBullet;

    public GameObject gunBullet;

    [NonSerialized]
    public static bool isFire = true;

    [NonSerialized]
    public static bool isWait;

    public GameObject targetPoint;

    [NonSerialized]
    public static int heliHealth;

    [NonSerialized]
    public static int heliHealth1;

    [NonSerialized]
    public static int heliHealth2;

    [NonSerialized]
    public static int heliHealth3;

    [NonSerialized]
    public static int heliHealth4;

    [NonSerialized]
    public static int heliHealth5;

    [NonSerialized]
    public static int heliHealth6;

    [NonSerialized]
    public static int heliHealth7;

    [NonSerialized]
    public static int heliHealth8;

    public HeliMainWingSpinMachineGun()
    {
        // Rotation speed in degrees per second, for example about 16.7 degrees per frame at 60
        // frames per second; a value set in the Inspector replaces this default after
        // construction.
        this.wingsSpeed = 1000f;
    }

    public virtual void Start()
    {
        // These fields are static, so each instance's Start resets the values that all instances
        // read.
        HeliMainWingSpinMachineGun.heliHealth = 12;
        HeliMainWingSpinMachineGun.heliHealth1 = 12;
        HeliMainWingSpinMachineGun.heliHealth2 = 12;
        HeliMainWingSpinMachineGun.heliHealth3 = 12;
        HeliMainWingSpinMachineGun.heliHealth4 = 12;
        HeliMainWingSpinMachineGun.heliHealth5 = 12;
        HeliMainWingSpinMachineGun.heliHealth6 = 12;
        HeliMainWingSpinMachineGun.heliHealth7 = 12;
        HeliMainWingSpinMachineGun.heliHealth8 = 2;
    }

    public virtual void Update()
    {
        HeliMainWingSpinMachineGun.heliHealth8 = 2;
        // Multiplying by deltaTime keeps the spin rate independent of frame rate; the back fan
        // turns about its local X axis and the top fan about its local Z axis.
        this.backFan.transform.Rotate(this.wingsSpeed * Time.deltaTime, 0f, 0f);
        this.topfan.transform.Rotate(0f, 0f, this.wingsSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Waits one second and then ends, doing nothing else.
    /// </summary>
    public virtual IEnumerator blink()
    {
        yield return new WaitForSeconds(1f);
    }
}
