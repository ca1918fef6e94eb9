/*
 * Focuses on one product feature. It turns the model so the feature faces the camera and moves the
 * 3D camera to follow a marker placed on the feature. It then grows a two-segment callout line
 * from the feature to a point beside it and pins the detail label there. SetFeaturePosition starts
 * this. FixedUpdate moves the camera and, once setIfDraw fires, extends the line each physics
 * step. closeFeatureDetail hides the label and stops the component, and destroyFeature removes
 * marker, label and line.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ProductFeature : MonoBehaviour 
{
	public List<FAPDataNode.ProductFeature> features =  new List<FAPDataNode.ProductFeature>();
	private Vector3 featurePosition;

	public Transform target;
	public Transform baseObject;
	public Vector3 targetLookAtOffset;
	public Vector3 bumperRayOffset;
	private Quaternion baseRotation;
	private GameObject targetObject;
	private LineRenderer lineRenderer;
	public Texture lineTex;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private Vector3 tradPoint;
	private Vector3 FirstLineEndPoint;
	private Vector3 SecondLineTempEndPoint;
	private bool isTrad;
	private bool ifDraw;
	public Camera _3Dcamera;
	public Camera _2Dcamera;
	public GameObject productDetail;
	private bool FeatureTag;

	public bool ifSetCamera = true;

	//距离
	public float distance = 20f;
	//高度
	public float height = 8f;
	//damping
	public float damping = 5f;
	//是否進行rotation
	public bool smoothRotation = true;
	//旋转damping
	public float rotationDamping = 10f;
	public float bumperDistanceCheck = 2.5f;
	public float bumperCameraHeight = 1f;
	private float PI = 3.14f;
	private float angleOnePI = 180f;
	private float lineSpeed = 0.1f;

	public void destroyFeature(){
		if (targetObject != null) {Destroy(targetObject);}
		if (productDetail != null) {Destroy(productDetail);}
		if (lineRenderer != null) {Destroy(lineRenderer);}

		if(ifSetCamera == true){
			GetComponent<TouchFollowRotation>().enabled = true;
		}

		float currentEulerY = baseObject.localRotation.eulerAngles.y;
		Quaternion quadr = new Quaternion();
		// A yaw of 180 or more tweens toward 359.9 and a smaller one toward 0, so 200 degrees goes
		// to 359.9 and 90 goes to 0.
		if(currentEulerY >= 180){
			quadr.eulerAngles = new Vector3(0f,359.9f,0f);
		}else{
			quadr.eulerAngles = Vector3.zero;
		}
		TweenRotation.Begin(baseObject.gameObject,0.5f,quadr);
	}

	public void SetFeaturePosition(FAPDataNode.ProductFeature feature,Transform carTrans) {
		baseObject = carTrans;

		//距离大小
		distance = UnityEngine.Random.Range(20, 30);
		baseObject.parent.localRotation = Quaternion.identity;
		//百科内容
		productDetail.GetComponentInChildren<UILabel>().text = feature.info;
		//变量初始化
		ifDraw = false;
		isTrad = false;
		startPoint = Vector3.zero;
		endPoint = Vector3.zero;
		tradPoint = Vector3.zero;
		FirstLineEndPoint = Vector3.zero;
		SecondLineTempEndPoint = Vector3.zero;
		_3Dcamera.GetComponent<TouchFollowRotation>().enabled = false;
		//其他值初始化初始化

		featurePosition = new Vector3(float.Parse(feature.position[0].ToString()), float.Parse(feature.position[1].ToString()), float.Parse(feature.position[2].ToString()));

		if(lineRenderer!=null){
			lineRenderer.SetVertexCount(0);
		}
		//FeatureTag标记产品特征

		FeatureTag = false;
		// BeforeFocus must run before LineInit, because LineInit copies startPoint, which
		// BeforeFocus computes, into the first segment's end.
		BeforeFocus();
		LineInit();
	}

	public void closeFeatureDetail() {
		ifDraw = false;
		// FeatureTag stays true until the next SetFeaturePosition, so setUI will not scale the
		// label back up in the meantime.
		FeatureTag = true;
		TweenScale.Begin(productDetail,0.1f,Vector3.zero);
		if(lineRenderer!=null){
			lineRenderer.SetVertexCount(0);
		}
		LineInit();
		this.enabled = false;
		productDetail.GetComponent<BoxCollider>().size = Vector3.zero;
		_3Dcamera.GetComponent<TouchFollowRotation>().enabled = true;
	}

	//初始化线
	private void LineInit() 
	{
		lineRenderer = GetComponent<LineRenderer>();
		if(null == lineRenderer)
		{
			gameObject.AddComponent<LineRenderer>();
		}
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.useWorldSpace = true;
		// The width scales with distance, which SetFeaturePosition sets to a whole number from 20
		// to 29: 0.01 at 20 and 0.0145 at 29.
		float wide = 0.01f * distance / 20;
		lineRenderer.SetWidth(wide,wide);
		Destroy(lineRenderer.material);
		lineRenderer.material = new Material(Shader.Find("Particles/Alpha Blended"));
		lineRenderer.material.SetTexture("_MainTex", lineTex);
		lineRenderer.material.SetColor("_TintColor", new Color(0.49f, 0.71f, 0.8f, 1f));
		lineRenderer.SetVertexCount(2);
		//第一个线的终点为特征位置
		FirstLineEndPoint = startPoint;
	}

	//更新线的位置
	private void DrawLine()
	{
		//计算差值
		Vector3 tradPointTemp = new Vector3((startPoint.x + endPoint.x) / 2, endPoint.y, endPoint.z);
		//设置缓动值为线的总长度
		Vector3 vector = tradPointTemp - startPoint;
		//判断是否画完第一根线
		if(Mathf.Abs(FirstLineEndPoint.x - tradPointTemp.x) > 0.1f)
		{
			//没画完每次绘一点
			FirstLineEndPoint = FirstLineEndPoint + vector * lineSpeed;
		}
		else
		{
			//画完了又没有经过拐点
			if (!isTrad)
			{
				//标记已经经过拐点
				FirstLineEndPoint = tradPointTemp;
				// The knee sits halfway between start and end in x, with the end's y and z. The
				// first segment grows by a tenth of start-to-knee per call and counts as done
				// within 0.1 of the knee in x. For example, with start x 0 and end x 4, the knee
				// is at x 2 and the end advances 0.2 per step. Reaching the knee adds a third
				// vertex and returns, so the second segment starts on the next call.
				isTrad = true;
				//准备绘制第二根线
				SecondLineTempEndPoint = FirstLineEndPoint;
				//绘制拐点
				lineRenderer.SetVertexCount(3);
				lineRenderer.SetPosition(2, SecondLineTempEndPoint);
				//设置第一根线的起始和终点
				lineRenderer.SetPosition(0, startPoint);
				lineRenderer.SetPosition(1, FirstLineEndPoint);
				return;
			}
		}
		//设置第一根线的起始和终点
		lineRenderer.SetPosition(0, startPoint);
		lineRenderer.SetPosition(1, FirstLineEndPoint);
		//经过拐点
		if (isTrad)
		{	
			//设置界面
			setUI();
			//计算差值
			Vector3 vector1 = endPoint - tradPointTemp;
			//判断是否画完
			if (Mathf.Abs(SecondLineTempEndPoint.x - endPoint.x) > 0.018f)
			{
				// The second segment grows by a tenth of knee-to-end per call and stops within
				// 0.018 of the end in x. setUI runs on every call past the knee, so the label
				// follows as the camera moves.
				SecondLineTempEndPoint = SecondLineTempEndPoint + vector1 * lineSpeed;
			}
			//设置第二根线起始和终点
			lineRenderer.SetPosition(2, SecondLineTempEndPoint);
		}
	}

	private void setUI(){

		// endPoint is projected through the 3D camera to screen space and then back through the
		// NGUI camera, so the label sits over the line's far end.
		Vector3 position = _3Dcamera.WorldToScreenPoint(endPoint);
		//转到2D本地坐标
		position.z = 0;
		Vector2 productInInterface = UICamera.currentCamera.ScreenToWorldPoint(position);
		productDetail.transform.position = productInInterface;
		if (!FeatureTag){
			TweenScale.Begin(productDetail,0.1f,Vector3.one);
		}
		productDetail.GetComponent<BoxCollider>().size = new Vector3(2000f, 2000f, 1f);
	}

	private void BeforeFocus() {
		if (targetObject != null){Destroy(targetObject);}
		targetObject = new GameObject(Time.time.ToString());
		//注视对象
		targetObject.transform.parent = baseObject;
		targetObject.transform.localPosition = featurePosition;
		targetObject.transform.localScale = Vector3.one * 0.1f;
		//设置target对象
		target = targetObject.transform;
		Vector3 v1 = Vector3.back;
		//向量
		Vector3 v2 = new Vector3(target.localPosition.x,0f,target.localPosition.z);
		//求角度
		float cos = (v1.x * v2.x + v1.y * v2.y + v1.z * v2.z) / (v1.magnitude * v2.magnitude);
		// This is the angle between Vector3.back and the feature's horizontal direction. If the
		// feature's x and z are both zero, the divisor is zero and the cosine is not a number.
		float angle0 = Mathf.Acos(cos);
		//旋转
		float angle = (target.localPosition.x > 0 ? angle0 * angleOnePI /PI : -angle0 * angleOnePI / PI) - baseObject.localRotation.eulerAngles.y;
		baseObject.Rotate(Vector3.up,angle);
		//位置计算
		target.parent = null;
		startPoint = target.position;
		//根据位置计算偏移量
		Vector3 v3 = Vector3.Cross(Vector3.back,target.localPosition);
		// Once the marker is detached, its localPosition is its world position. At distance 30 the
		// end lies 0.4 of that vector plus 0.6 of its cross product with back beyond the start,
		// and smaller distances shrink both terms.
		endPoint = startPoint + target.localPosition * 0.4f * distance / 30 + v3 * 0.6f * distance / 30;
		//计算完成将target_转会原来状态			
		target.rotation = Quaternion.identity;

		// The turned rotation becomes the goal and the model is turned back, so FixedUpdate swings
		// it there gradually.
		baseRotation = baseObject.rotation;
		//机身微调
		baseObject.Rotate(Vector3.up,-1f * angle);
		Invoke("setIfDraw",0.7f);
	}

	private void setIfDraw(){
		ifDraw = true;
	}
	
	void FixedUpdate()
	{		
		if (target == null || baseObject == null)
			return;
		baseObject.rotation = Quaternion.Slerp(baseObject.rotation,baseRotation,Time.deltaTime * rotationDamping * 0.5f);
		// Because the marker has identity rotation and no parent, the goal is height above and
		// distance behind it along world axes.
		Vector3 position = target.TransformPoint(0, height, -distance);

		Vector3 down = target.TransformDirection(Vector3.back);
		RaycastHit hit;
		// If a collider lies within bumperDistanceCheck behind the marker, the camera takes the
		// hit point's x and z and eases toward bumperCameraHeight above it.
		if (Physics.Raycast(target.TransformPoint(bumperRayOffset), down, out hit, bumperDistanceCheck)) {
			position.x = hit.point.x;
			position.z = hit.point.z;
			position.y = Mathf.Lerp(hit.point.y + bumperCameraHeight, position.y, Time.deltaTime * damping);
		}

		_3Dcamera.transform.position = Vector3.Lerp(_3Dcamera.transform.position, position, Time.deltaTime * damping);

		Vector3 lookAtVector = target.TransformPoint(targetLookAtOffset);
	
		if (smoothRotation)
		{			
			Quaternion rotation = Quaternion.LookRotation(lookAtVector - _3Dcamera.transform.position, target.up);
			_3Dcamera.transform.rotation = Quaternion.Slerp(_3Dcamera.transform.rotation, rotation, Time.deltaTime * rotationDamping);
		}
		else
		{
			_3Dcamera.transform.rotation = Quaternion.LookRotation(lookAtVector - _3Dcamera.transform.position, target.up);
		}
		if (!ifDraw)
			return ;
		DrawLine();
	}

	void setCamera(){
		_3Dcamera.GetComponent<TouchFollowRotation>().enabled = false;
	}

}
