/*
 * Places the camera each frame. View 0 is a chase view: the yaw eases toward the target's heading,
 * turned 180 degrees when reversing, and the camera sits behind and above the target, pulled in
 * where a raycast hits scenery. Pressing C cycles to fixed views from cameraSwitchView.
 */
using UnityEngine;

public class MotorCamera : MonoBehaviour {
	public Transform target;       //汽车领域
	public float smooth = 0.3f;    //摄像机跟随平滑度
	public float distance = 5.0f;  //位置偏移
	public float haight = 5.0f;    //高度偏移
	public float Angle = 20.0f;    //偏转角度 	
    public Transform player;
    public Transform[] cameraSwitchView;
	public LayerMask lineOfSightMask = 0;    //视线检测的物体层（射线碰到这些层的物体时摄像机会拉近）
    public GUISkin GUISkin;

    float backAngle; //返回角度（汽车倒驶的时候摄像机自动转为倒车角度）

    private float yVelocity;
    private float xVelocity;

    int Switch;

	void Update()
	{
      MotorControl motorControl= target.GetComponent<MotorControl>();
      // Field of view widens with speed: speed 100 gives 100/20+60 = 65, held between 60 and 75.
      camera.fieldOfView = Mathf.Clamp(motorControl.speed / 20f + 60, 60f, 75f);

      if (Input.GetKeyDown(KeyCode.C))
      {
          // Switch runs from 0 to cameraSwitchView.Length and then wraps; a value k above 0 uses
          // cameraSwitchView[k-1].
          Switch++;
          if (Switch > cameraSwitchView.Length)
              Switch = 0;
      }

      switch (Switch)
      {
          case 0:
              // Reversing means gear 0 at a speed above 2, which turns the chase view around.
              if (motorControl.currentGear == 0 && motorControl.speed > 2.0f)
                  backAngle = 180; //如果是倒车状态
              else
                  backAngle = 0;
              //设置汽车的角度
              float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y + backAngle, ref yVelocity, smooth);
              float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
              Vector3 position = target.position; //汽车领域
              position += Quaternion.Euler(Angle, yAngle, 0) * new Vector3(0, 0, -distance);//camera视角位置调整（将汽车和摄像机视角调整到同一方向）
              transform.eulerAngles = new Vector3(Angle, yAngle, 0);
              Vector3 direction = transform.rotation * -Vector3.forward;//camera视角角度数据
              //视线射线,用来获得摄像机的视线角度.
              float Adjust = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), direction);
              // The camera sits along direction from a point haight above the target, at the hit
              // distance or the full distance.
              transform.position = target.position + new Vector3(0, haight, 0) + direction * Adjust;
              break;
          default:
              transform.position = cameraSwitchView[Switch - 1].position;
              transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch - 1].rotation, Time.deltaTime * 10.0f);
              break;
      }
	}
	
	/// <summary>
	/// Casts from target along direction up to distance against lineOfSightMask; a nearer hit moves
	/// the camera to the hit point so geometry does not block the view.
	/// </summary>
	float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
        RaycastHit hitInfo;
		if(Physics.Raycast(target , direction , out hitInfo , distance , lineOfSightMask.value))
			return hitInfo.distance; //得到射线hitInfo碰到的物体距离.
		else
			return distance;
	}
	
}
