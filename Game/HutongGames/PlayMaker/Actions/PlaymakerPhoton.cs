/*
 * PlayMaker state actions that each wrap one Photon network call, so a state machine can connect,
 * create a room, destroy networked objects or disconnect. Each action makes its call once in
 * OnEnter and then calls Finish at once, so the state ends without waiting for the network
 * operation to complete. The connect action also clears the authentication status fields on
 * PlayMakerPhotonProxy that other states may read.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	//	-------------------------
	// Photon
	[ActionCategory("Photon")]
	[Tooltip("Connect to Photon Network: \n" +
	         "Connect to the configured Photon server: Reads NetworkingPeer.serverSettingsAssetPath and connects to cloud or your own server. \n" +
	         "Uses: Connect(string serverAddress, int port, string uniqueGameID)")]
	[HelpUrl("https://hutonggames.fogbugz.com/default.asp?W902")]
	public class PhotonNetworkConnectUsingSettings : FsmStateAction
	{
		[Tooltip("The gameVersion")]
		public FsmString gameVersion;
		
		[Tooltip("If True, will check the cloud for the best server to connect the user. If False, will connect using the server addressed define in the settings.")]
		public FsmBool connectToBestServer;
		
		public override void Reset()
		{
			gameVersion = "1.0";
			connectToBestServer = true;
		}
		
		public override void OnEnter()
		{
			// With connectToBestServer true, the server is chosen from the cloud; otherwise the
			// configured settings decide where to connect, and both paths send the same
			// gameVersion string.
			if (connectToBestServer.Value)
			{
				PhotonNetwork.ConnectToBestCloudServer(gameVersion.Value);
			}
			else
			{
				PhotonNetwork.ConnectUsingSettings(gameVersion.Value);
			}
			// The proxy's last authentication message and failure flag are reset as each
			// connection starts, so stale values from an earlier attempt are not read as the
			// outcome of this one.
			PlayMakerPhotonProxy.lastAuthenticationDebugMessage = string.Empty;
			PlayMakerPhotonProxy.lastAuthenticationFailed = false;
			
			Finish();
		}
		
		/// <summary>
		/// Both branches return an empty string, so this action reports no configuration error in
		/// the editor whatever the flag is set to.
		/// </summary>
		public override string ErrorCheck()
		{
			if (connectToBestServer.Value)
			{
				return string.Empty;
			}
			
			return string.Empty;
		}
	
	}
}
namespace HutongGames.PlayMaker.Actions
{
	//	-------------------------
	// Photon
	[ActionCategory("Photon")]
	[Tooltip("Create a room with given title. This will fail if the room title is already in use.\nNote: If you don't want to create a unique room-name yourself, leave the room name to empty, and the server will assign a roomName (a GUID as string).")]
	[HelpUrl("https://hutonggames.fogbugz.com/default.asp?W903")]
	public class PhotonNetworkCreateRoom : FsmStateAction
	{
		[Tooltip("The room Name")]
		public FsmString roomName;

		[Tooltip("Is the room visible")]
		public FsmBool isVisible;

		[Tooltip("Is the room open")]
		public FsmBool isOpen;

		[Tooltip("Max numbers of players for this room.")]
		public FsmInt maxNumberOfPLayers;

		public override void Reset()
		{
			roomName = null;
			isVisible = true;
			isOpen = true;
			// The default of 100 is converted to a byte in OnEnter, so only values from 0 to 255
			// pass through unchanged.
			maxNumberOfPLayers = 100;
		}

		public override void OnEnter()
		{
			// The cast keeps only the low 8 bits: 100 stays 100, but 300 becomes 44 and 256
			// becomes 0.
			byte maxNumPlayers = (byte)maxNumberOfPLayers.Value;

			// Null and empty names are both passed to CreateRoom as null, so an empty string is
			// never sent as a literal room name.
			if(string.IsNullOrEmpty(roomName.Value))
			{
				PhotonNetwork.CreateRoom(null, isVisible.Value, isOpen.Value, maxNumPlayers);
			}
			else
			{
				PhotonNetwork.CreateRoom(roomName.Value, isVisible.Value, isOpen.Value, maxNumPlayers);
			}
			Finish();
		}
	}
}
namespace HutongGames.PlayMaker.Actions
{
	//	-------------------------
	// Photon
	[ActionCategory("Photon")]
	[Tooltip("Destroys given GameObject. This GameObject must’ve been instantiated using PhotonNetworkInstantiate and must have a PhotonView at it’s root.")]
	[HelpUrl("https://hutonggames.fogbugz.com/default.asp?W1136")]
	public class PhotonNetworkDestroy : FsmStateAction
	{
		[RequiredField()]
		[Tooltip("Destroys this GameObject")]
		public FsmGameObject gameObject;
		
		public override void Reset()
		{
			gameObject = null;
		}
		
		public override void OnEnter()
		{
			doDestroy();		
			Finish();
		}
		
		private void doDestroy()
		{
			// The variable's GameObject is read when the state is entered; if it is null, nothing
			// is destroyed and the action still finishes.
			GameObject _go = gameObject.Value;
			
			if (_go != null)
			{
				PhotonNetwork.Destroy(_go);
			}
		}
	}
}
namespace HutongGames.PlayMaker.Actions
{
	//	-------------------------
	// Photon
	[ActionCategory("Photon")]
	[Tooltip("Destroy all GameObjects/PhotonViews of this player. can only be called on the local player. The only exception is the master client which can call this for all players.")]
	[HelpUrl("https://hutonggames.fogbugz.com/default.asp?W1135")]
	public class PhotonNetworkDestroyPlayer : FsmStateAction
	{
		[RequiredField()]
		[Tooltip("Destroys this Player. If left to none, destroy the local player")]
		public FsmString playerName;
		
		public override void Reset()
		{
			// Marking the string as a variable with none assigned makes playerName report IsNone,
			// which selects the local player in doDestroyPlayer.
			playerName = new FsmString{ UseVariable = true};
		}
		
		public override void OnEnter()
		{
			doDestroyPlayer();		
			Finish();
		}
		
		private void doDestroyPlayer()
		{
			// With no name, the local player's objects are destroyed. Otherwise only otherPlayers
			// are searched by exact, case-sensitive name, and only the first match is destroyed;
			// if no other player has that name, nothing happens.
			if(playerName.IsNone){
				PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
			}else{
				foreach(PhotonPlayer _player in PhotonNetwork.otherPlayers){
					if(string.Equals(_player.name,playerName.Value)){
						PhotonNetwork.DestroyPlayerObjects(_player);
						return;
					}
				}
			}
		}
	}
}
namespace HutongGames.PlayMaker.Actions
{
	//	-------------------------
	// Photon
	[ActionCategory("Photon")]
	[Tooltip("DisConnect to Photon Network: \n" +
	         "Makes this client disconnect from the photon server, a process that leaves any room and calls OnDisconnectedFromPhoton on completition. \n")]
	[HelpUrl("https://hutonggames.fogbugz.com/default.asp?W1109")]
	public class PhotonNetworkDisconnect : FsmStateAction
	{
		public override void OnEnter()
		{
			// The disconnect is only started here; the action finishes in the same frame.
			PhotonNetwork.Disconnect();
			Finish();
		}
	}
}
