/*
 * Orbits this object around sphereObject every physics step, optionally jittering the orbit speed
 * and bobbing its height around the target's height. All motion happens in FixedUpdate, which does
 * nothing while sphereObject is null.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Circle_Around_Particle : MonoBehaviour
{
    public int dir;
    public int speedMult;
    public float up_down_speed;
    public float up_down_multiply;
    public float JITTER;
    public Transform sphereObject;
    public bool Shock_effect;
    public bool vertical_plane;
    public bool up_down_motion;
    private Transform trans;
    private float bobPhase;

    public Circle_Around_Particle()
    {
        dir = 1;
        speedMult = 2;
        up_down_speed = 1f;
        up_down_multiply = 1f;
        JITTER = 5f;
    }

    void Awake()
    {
        trans = transform;
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        if (sphereObject != null)
        {
            var speed = speedMult;

            if (Shock_effect)
                speed = (int)(Random.Range(speedMult - 1.1f, speedMult + JITTER));

            // The angle is speed times 20 degrees per second, so speed 2 turns 40 degrees per
            // second around the Z axis here or the Y axis below.
            if (vertical_plane)
                transform.RotateAround(sphereObject.position, Vector3.forward, (speed * 20) * Time.deltaTime);
            else
                transform.RotateAround(sphereObject.position, Vector3.up, (speed * 20) * Time.deltaTime);

            if (up_down_motion)
            {
                float upDownSpeed = up_down_speed;

                if (Shock_effect)
                    upDownSpeed = Random.Range(up_down_speed - 0.1f, up_down_speed + JITTER / 10);

                // The bob's phase advances at its speed, so a jittered speed never makes it jump.
                bobPhase += upDownSpeed * Time.deltaTime;

                // The height is set only for horizontal orbits, as the target's height plus
                // up_down_multiply times the cosine of the phase.
                if (!vertical_plane)
                    transform.position = new Vector3(transform.position.x, sphereObject.transform.position.y + (up_down_multiply) * Mathf.Cos(bobPhase), transform.position.z);
            }
        }
    }

    void Main()
    {
    }
}
