/*
 * Static helpers for a Unity scene: logging wrappers, measuring a model from the world-space
 * bounds of its renderers, fitting a BoxCollider around those bounds, flattening an object's
 * public fields into a brace-delimited string, and regex checks on mail and phone strings. boxSize
 * and addBoxCollider set the object's rotation to identity before reading bounds, so calling them
 * leaves the object unrotated.
 */
using UnityEngine;
using System;
using System.Reflection;

public class Tools {

	public Tools () {}

	public static void LogError(string _text) {
		Debug.LogError(_text);
	}
	
	public static void Log(string _text) {
		Debug.Log(_text);
	}

	public static Material GetMaterial(Renderer _render) {
		return _render.sharedMaterial;
	}

	/// <summary>
	/// Returns the base size over the target size, e.g. sizes 4 and 2 give 2, and logs both sizes
	/// as an error on every call.
	/// </summary>
	public static float modelScale(GameObject _baseObj, GameObject _targetObj) {
		Debug.LogError(modelSize(_baseObj) + " : " + modelSize(_targetObj)); 
		return modelSize(_baseObj) / modelSize(_targetObj);
	}
	
	/// <summary>
	/// Takes the largest distance on any axis from the object's local position to the max corner of
	/// any renderer's bounds; with no renderers it returns float.MinValue.
	/// </summary>
	public static float modelSize(GameObject _obj) {
		Renderer[] renders = _obj.GetComponentsInChildren<Renderer>();
		float x = float.MinValue;
		float y = float.MinValue;
		float z = float.MinValue;
		
		foreach (Renderer r in renders) {
			Vector3 max = r.bounds.max;
			x = Mathf.Max(x, (max.x - _obj.transform.localPosition.x));
			y = Mathf.Max(y, (max.y - _obj.transform.localPosition.y));
			z = Mathf.Max(z, (max.z - _obj.transform.localPosition.z));
		}
		
		return Mathf.Max(x, y, z);
	}

	public static float boxSize(GameObject go){
		float maxX = float.MinValue;
		float maxY = float.MinValue;
		float maxZ = float.MinValue;
		float minX = float.MaxValue;
		float minY = float.MaxValue;
		float minZ = float.MaxValue;
		
		Renderer[] renders = go.GetComponentsInChildren<Renderer>();
		
		if(go.GetComponent<Renderer>() != null){
			Array.Resize(ref renders, renders.Length+1);
			renders[renders.Length-1] = go.GetComponent<Renderer>();
		}
		
		// Renderer bounds are world axis-aligned boxes, so removing rotation makes them follow the
		// model's own axes rather than a larger rotated envelope.
		go.transform.rotation = Quaternion.identity;
		foreach(Renderer r in renders){
			Vector3 max = r.bounds.max;
			Vector3 min = r.bounds.min;
			maxX = Mathf.Max(maxX, max.x);
			maxY = Mathf.Max(maxY, max.y);
			maxZ = Mathf.Max(maxZ, max.z);
			minX = Mathf.Min(minX, min.x);
			minY = Mathf.Min(minY, min.y);
			minZ = Mathf.Min(minZ, min.z);
		}
		
		Vector3 localScale = go.transform.localScale;
		// Dividing by local scale gives the size in unscaled units, e.g. a world extent of 4 on x
		// with scale 2 gives 2; the largest axis wins.
		return Mathf.Max((maxX-minX)/localScale.x, (maxY-minY)/localScale.y, (maxZ-minZ)/localScale.z);
	}
	
	public static void addBoxCollider(GameObject go){
		float maxX = float.MinValue;
		float maxY = float.MinValue;
		float maxZ = float.MinValue;
		float minX = float.MaxValue;
		float minY = float.MaxValue;
		float minZ = float.MaxValue;
		
		Renderer[] renders = go.GetComponentsInChildren<Renderer>();
		if(go.GetComponent<Renderer>() != null){
			Array.Resize(ref renders, renders.Length+1);
			renders[renders.Length-1] = go.GetComponent<Renderer>();
		}
		
		go.transform.rotation = Quaternion.identity;
		foreach(Renderer r in renders){
			// Renderers named Left or Right are left out of the collider's bounds.
			if(r.name.Equals("Left") || r.name.Equals("Right")){
				continue;
			}
			Vector3 max = r.bounds.max;
			Vector3 min = r.bounds.min;
			maxX = Mathf.Max(maxX, max.x);
			maxY = Mathf.Max(maxY, max.y);
			maxZ = Mathf.Max(maxZ, max.z);
			minX = Mathf.Min(minX, min.x);
			minY = Mathf.Min(minY, min.y);
			minZ = Mathf.Min(minZ, min.z);
		}
		
		BoxCollider collider = go.GetComponent<BoxCollider>();
		if(collider == null){
			collider = go.AddComponent<BoxCollider>();
		}

		Vector3 localScale = go.transform.localScale;
		// Example: x bounds 2 to 6, position x 1 and scale 2 give a center offset of 3 and a
		// collider center of 1.5.
		Vector3 center = new Vector3((maxX + minX) * 0.5f, (maxY+minY) * 0.5f, (maxZ+minZ) * 0.5f) - go.transform.position;
		collider.center = new Vector3(center.x/localScale.x, center.y/localScale.y, center.z/localScale.z);
		collider.size = new Vector3((maxX-minX)/localScale.x, (maxY-minY)/localScale.y, (maxZ-minZ)/localScale.z);
	}
	/// <summary>
	/// Emits each public field as "name":"value", every value quoted as its string form; a null
	/// object yields {}.
	/// </summary>
	public static string structToSendString(System.Object obj){
		
		string sSend = "{";
		
		if(obj != null){
			FieldInfo[] infos = obj.GetType().GetFields();
			foreach(FieldInfo info in infos){
				sSend += "\"" + info.Name + "\":\"" + info.GetValue(obj) + "\"" + ",";
			}
		}

		// The string starts with a brace, so Trim only strips the trailing comma.
		sSend = sSend.Trim(new char[]{','});
		sSend += "}";
		return sSend;
	}
	
	public static bool checkMailFormat(string strValue) {
		return checkIsFormat(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", strValue);
	}

	/// <summary>
	/// The star would allow an empty string, but checkIsFormat rejects empty and blank input first.
	/// </summary>
	public static bool checkTelphoneNumber(string strValue){
		return checkIsFormat (@"^[0-9]*$",strValue);
	}

	/// <summary>
	/// Null or whitespace-only input returns false; otherwise the untrimmed value is matched.
	/// </summary>
	private static bool checkIsFormat(string strRegex, string strValue) {
		if (strValue != null && strValue.Trim() != String.Empty) {
			System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
			if (re.IsMatch(strValue)) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}
}
