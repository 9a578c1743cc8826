using System;

/// <summary>
/// Google Play Games sign-in. Login asks the service to connect and hands the result to
/// onResult; when already connected there is nothing to ask and no answer.
/// </summary>
public class GPLoginHandler
{
	Action<bool> onResult;

	public static GPLoginHandler NewGPLoginHandler (Action<bool> onResult)
	{
		GPLoginHandler handler = new GPLoginHandler ();
		handler.onResult = onResult;
		return handler;
	}

	public void Login ()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			return;

		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		GooglePlayConnection.instance.Connect ();
	}

	void OnConnectionResult (GooglePlayResult result)
	{
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		onResult (result.isSuccess);
	}
}
