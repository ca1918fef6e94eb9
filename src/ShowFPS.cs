/*
 * Shows on mLab the mean of per-frame time-scaled frame rates, refreshed about every half second.
 */
using UnityEngine;

/// <summary>
/// 功能描述： FPS Window
/// </summary>
public class ShowFPS : MonoBehaviour
{
	public UILabel mLab;

	private float accum;  
	private int frames;  
	private float timeleft;  
	private float updateInterval = 0.5f;  

	private void Update()  
	{
		timeleft -= Time.deltaTime;  
		// E.g. deltaTime 0.02 at timeScale 1 adds 50 to the sum.
		accum += Time.timeScale/Time.deltaTime;  
		++frames;  
		
		if( timeleft <= 0.0f )  
		{  
			mLab.text = "FPS:"+ ((accum/frames).ToString());
			timeleft = updateInterval;  
			accum = 0.0f;  
			frames = 0;  
		}  
	} 
}
