/*
 * Orbits this camera around a target, with x and y holding yaw and pitch in degrees and distance
 * the orbit radius. On phones and tablets, a pinch changes the radius and a one-finger drag the
 * angles. Elsewhere, a right-button drag changes the angles and the scroll wheel the radius. The
 * camera is placed one unit above the target at that radius, optionally eased.
 */
using UnityEngine;

public class TouchFollowRotation : MonoBehaviour
{
	public float xSpeed = 200.0f;
	public float ySpeed = 200.0f;
	public float mSpeed = 10f;

	public float yMinLimit = 1f;
	public float yMaxLimit = 30f;

	public Transform target;
	public float distance = 5f;
	public float minDistance = 3f;
	public float maxDistance = 5f;
	public bool axisY = false;	
	public bool needDamping = true;
	public float damping = 5f;

	public float x = 0f;
	public float y = 0f;

    Vector2 oldPosition1, oldPosition2;

	public void SetTarget(GameObject go){
		target = go.transform;
	}

	void OnEnable()
	{
		// Taking the current angles on enable keeps the view from jumping when ProductFeature
		// turns this component back on.
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}

	void Update(){
		// While the pointer is over an NGUI widget, the frame returns here and the camera does not
		// move at all.
		if (UICamera.hoveredObject != null) {
			return;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount > 1) {
				// A new pinch starts from where its fingers touched down.
				if (Input.GetTouch(1).phase == TouchPhase.Began) {
					oldPosition1 = Input.GetTouch(0).position;
					oldPosition2 = Input.GetTouch(1).position;
				} else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) {
					//当前帧两触点的位置  
					Vector2 tempPosition1 = Input.GetTouch(0).position;
					Vector2 tempPosition2 = Input.GetTouch(1).position;
					//调节缩放  
					if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2)){
						// The limit is checked before stepping, so distance can end up to 0.1 past
						// it: from 3.05 with a minimum of 3 it goes to 2.95.
						if(distance > minDistance){
							distance -= 0.1f;
						}
					}else{
						if(distance < maxDistance){
							distance += 0.1f;
						}
					}
					//备份上一帧触点的位置，对象下一帧开始使用  
					oldPosition1 = tempPosition1;
					oldPosition2 = tempPosition2;
				}					
			}
			if(Input.touchCount == 1){
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
					y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				}
			}
		}
	    var q = new Quaternion();
	    var eul = transform.rotation.eulerAngles;
        q.eulerAngles = new Vector3(eul.x, eul.y, 0);
		transform.rotation = q;
	        //如果有目标 则按照target点为中心旋转
	    if (target)
	    {
			if (Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.Android)
			{
				y = ClampAngle(y, yMinLimit, yMaxLimit);
				Quaternion rotation = Quaternion.Euler(y, x, 0);
				Vector3 offset = new Vector3(0.0f, 0.0f, -distance);
				// With y 10, x 0 and distance 5, the offset is about (0, 0.87, -4.92) from the
				// point one unit above the target.
				Vector3 position = rotation * offset + new Vector3(target.position.x,target.position.y + 1,target.position.z);
				if(needDamping){					
					// Each damped frame covers Time.deltaTime times damping of the remaining gap,
					// about 8 percent at 60 frames per second with damping 5.
					transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * damping);
				    transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * damping);
				}else{
					transform.rotation = rotation;
					transform.position = position;	
				}
			}
			else
			{
				if (Input.GetMouseButton(1))
				{
					if (!axisY){
						x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
					}
					y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

					y = ClampAngle(y, yMinLimit, yMaxLimit);
				}
				distance -= Input.GetAxis("Mouse ScrollWheel")*mSpeed;
				// Unlike the pinch path, this path clamps, so distance stays within minDistance
				// and maxDistance.
				distance = Mathf.Clamp(distance, minDistance, maxDistance);

				Quaternion rotation = Quaternion.Euler(y, x, 0);
				Vector3 offset = new Vector3(0.0f, 0.0f, -distance);
				Vector3 position = rotation * offset + new Vector3(target.position.x,target.position.y + 1,target.position.z);
				//如果有阻尼按照阻尼改变角度，否则按照正常角度改变进行旋转
				if(needDamping){
					transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * damping);
				    transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * damping);
				}else{
					transform.rotation = rotation;
					transform.position = position;	
				}
			}
				
	    }
	}

	void LateUpdate(){
		
	}

    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2){
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势  
       
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        // Equal spacing counts as a pinch inward, so distance grows when the fingers neither
        // spread nor close.
        if (leng1 < leng2){
            //放大手势  
            return true;
        }
        return false;
    }

	static float ClampAngle (float angle, float min, float max)
	{
		// The angle is wrapped by 360 once and then clamped: -370 becomes -10 and then 1 with the
		// default limits, and 400 becomes 40 and then 30.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}


}
