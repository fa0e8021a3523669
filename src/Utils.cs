/*
 * Static helpers that map positions and sizes designed for a 960x640 reference onto the current
 * screen, plus back-key and network checks.
 */
using UnityEngine;

public class Utils 
{
	public static float getX(float valX)
	{
		// The percentage step cancels out, leaving valX * Screen.width / 960. For example, 480 on
		// a 1920-wide screen gives 960.
		float valXPercent = (valX/960.0f)*100.0f;
		return (valXPercent/100.0f)*Screen.width;
	}
	public static float getY(float valY)
	{
		float valYPercent = (valY/640.0f)*100.0f;
		return (valYPercent/100.0f)*Screen.height;
	}
	
	/// <summary>
	/// Unlike the other members this one is not static, so it needs a Utils instance. It is true
	/// only in the frame Escape goes down.
	/// </summary>
	public bool isBackKeyPressed()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			return true;				
		}
		return false;
	}
	
	/// <summary>
	/// Same formula as getX, and percY below matches getY.
	/// </summary>
	public static float percX(float valX)
	{
		float valXPercent = (valX/960.0f)*100.0f;
		return (valXPercent/100.0f)*Screen.width;
		
	}
	public static float percY(float valY)
	{
		float valYPercent = (valY/640.0f)*100.0f;
		return (valYPercent/100.0f)*Screen.height;
		
	}	
	
	public static Vector3 getVector3(Vector3 vect)
	{
		// The factor (640/960) * (width/height) is 1 at a 3:2 screen. At 1920x1080 it is about
		// 1.185, so x stretches on wider screens.
		vect.x = vect.x*640.0f/960.0f * (Screen.width/(float)Screen.height);
		return vect;
	}
	
	/// <summary>
	/// Changes only x scale and x position, in place. Calling it twice applies the factor twice.
	/// </summary>
	public static void makeMultiresObject(Transform obj) 
	{
		float scaleX = obj.localScale.x;
		float scaleY = obj.localScale.y;
		
		float nscaleX = (scaleX)*640.0f/960.0f * (Screen.width/(float)Screen.height);
		float nscaleY = (scaleY)*960.0f/640.0f * (Screen.width/(float)Screen.height);
		obj.localScale = new Vector3(nscaleX,obj.localScale.y,obj.localScale.z);
		
		
		float nposX = (obj.localPosition.x)*640.0f/960.0f * (Screen.width/(float)Screen.height);
		obj.localPosition = new Vector3(nposX,obj.localPosition.y,obj.localPosition.z);
		
	}
	
	public static float getMultiObjectX(Transform obj) 
	{
		float scaleX = obj.localScale.x;
		return(scaleX)*640.0f/960.0f * (Screen.width/(float)Screen.height);
		
	}
	
	public static float getMultiObjectY(Transform obj) 
	{
		float scaleY = obj.localScale.y;
		// Uses the same width-based factor as the x version, applied to the y scale.
		return(scaleY)*640.0f/960.0f * (Screen.width/(float)Screen.height);
	}
	
	public static float getMultiObjPosX(float x) 
	{
		float nposX = (x)*640.0f/960.0f * (Screen.width/(float)Screen.height);
			
		return nposX; 
	}
	
	public static bool isInternetConnected()
	{
		// NotReachable is the only other value, so this is false exactly when Unity reports no
		// network.
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		 Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			return true;
		}
		
		return false;
	}
	
}
