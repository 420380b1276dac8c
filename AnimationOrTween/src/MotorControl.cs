using UnityEngine;

/// <summary>
/// The bike. accel (1 throttle, -1 brake) and torque change its speed, steer (-1 left, 1 right)
/// turns it, and it rides forward at its speed every frame.
/// </summary>
public class MotorControl : MonoBehaviour {
    public float speed = 0;        //速度(km/h)
    public int currentGear = 0;    //档位，停车时为0
    public float torque = 0;       //扭矩
    public float accel = 0;        //油门
    public float steer = 0;        //转向

    #region Set it at the editor
    public float maxSpeed = 200;   //最高速度(km/h)
    public float turnSpeed = 60;   //转向速度(度/秒)
    public float drag = 5;         //松开油门后每秒减速(km/h)
    #endregion

    void Update () {
        // Throttle gains torque / 10 km/h a second, so 200 gives 20; the brake loses as much;
        // with neither the bike slows by drag.
        float change = accel != 0 ? accel * torque / 10 : -drag;
        speed = Mathf.Clamp(speed + change * Time.deltaTime, 0, maxSpeed);
        currentGear = speed > 0 ? System.Math.Min((int)(speed / 40) + 1, 5) : 0;

        if (speed > 0)
        {
            Vector3 angles = transform.eulerAngles;
            transform.eulerAngles = new Vector3(angles.x, angles.y + steer * turnSpeed * Time.deltaTime, angles.z);
            transform.position += transform.forward * (speed / 3.6f * Time.deltaTime);
        }
    }
}
