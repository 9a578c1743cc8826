using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Asks the network time server named in SettingData.timeServer (SNTP, port 123 unless given).
/// The answer comes on a later frame; with no answer within 5 seconds the callback gets false.
/// With no server set, the local clock answers at once: the time is ready and the callback gets
/// success with the current UTC time.
/// </summary>
public class NTPTime
{
	public static NTPTime Instance = new NTPTime();

	// True once a server (or, with none set, the local clock) has answered.
	public bool isReady;

	/// <summary>
	/// callback(isSuccess, server time in UTC) runs on the main thread, from a coroutine on
	/// GameControl.
	/// </summary>
	public void GetWWWTime(Action<bool, DateTime> callback)
	{
		string server = SettingData.Instance.timeServer;
		if (string.IsNullOrEmpty(server))
		{
			isReady = true;
			callback(true, DateTime.UtcNow);
			return;
		}
		// The blocking request gets its own thread rather than a pool thread.
		GameControl.Instance.StartCoroutine(WaitAnswer(Task.Factory.StartNew(() => Ask(server), TaskCreationOptions.LongRunning), callback));
	}

	IEnumerator WaitAnswer(Task<DateTime> task, Action<bool, DateTime> callback)
	{
		while (!task.IsCompleted)
			yield return null;

		bool success = task.Status == TaskStatus.RanToCompletion;
		if (success)
			isReady = true;
		callback(success, success ? task.Result : DateTime.Now);
	}

	// One request; the answer's transmit time is seconds since 1900 at byte 40, fraction at 44.
	static DateTime Ask(string server)
	{
		string[] part = server.Split(':');
		using (UdpClient udp = new UdpClient())
		{
			udp.Client.ReceiveTimeout = 5000;
			udp.Connect(part[0], part.Length > 1 ? int.Parse(part[1]) : 123);
			byte[] data = new byte[48];
			data[0] = 0x1B; // version 3, client
			udp.Send(data, data.Length);
			IPEndPoint from = null;
			data = udp.Receive(ref from);
			double seconds = (uint)(data[40] << 24 | data[41] << 16 | data[42] << 8 | data[43])
				+ (uint)(data[44] << 24 | data[45] << 16 | data[46] << 8 | data[47]) / 4294967296.0;
			return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
		}
	}
}
