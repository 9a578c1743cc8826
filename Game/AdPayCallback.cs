/*
 * Receives a comma-separated result string, and on success hands the parsed id to a one-shot
 * callback registered through SetCallback, which must be called before the result arrives. The
 * component keeps itself as a static instance and survives scene loads.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour {

    private Action<int> callback;
    public static string _pay = "";
    public static int _id;
    
	private static AdPayCallback mInstance;
	
	void Awake(){
		Debug.Log("+++AdPayCallback Awake: ");
		// Each Awake overwrites the instance, so the last one created wins.
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public static AdPayCallback Instance
	{
		get
		{
			return mInstance;
		}
	}
    /// <summary>
    /// For example, "1,5,x" calls the callback with 5. Any other first field raises the ad-failed
    /// action, and a null or empty result does nothing.
    /// </summary>
    public void handleResult(string result) {
        Debug.Log("+++ AdPayCallback  handleResult : " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] results = result.Split(',');
            //1支付成功
            if (results[0].Equals("1"))
            {
                Debug.Log("+++   AdPayCallback payid : " + results[1]);
                Debug.Log("+++   AdPayCallback paystr : " + results[2]);
                if (callback != null)
                {
                    callback(int.Parse(results[1]));
                    // Cleared so that a repeated success cannot fire the same callback twice.
                    callback = null;
                }
            }
            else
                RewardVideoControl.OnADFailed.doAction();
        }
    }

    public void SetCallback(Action<int> action)
    {
        callback = action;
    }

}
