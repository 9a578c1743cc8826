// Stands in for Photon Unity Networking 1.x (PhotonNetwork, PhotonPlayer) and PlayMaker's Photon
// proxy, as a local stand-in: no game server, only the client's own state (connection, the room it
// created, the objects and players whose objects it destroyed).
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhotonPlayer
{
    public string name;
    public PhotonPlayer(string name) { this.name = name; }
}

public static class PhotonNetwork
{
    public static bool connected { get; private set; }
    public static string gameVersion { get; private set; }
    /// <summary>Name of the room created, or null when in none.</summary>
    public static string roomName { get; private set; }
    public static PhotonPlayer player = new PhotonPlayer("");
    /// <summary>Host-settable: the other players in the room.</summary>
    public static PhotonPlayer[] otherPlayers = new PhotonPlayer[0];
    /// <summary>Players whose objects were destroyed, in call order.</summary>
    public static readonly List<PhotonPlayer> destroyedPlayerObjects = new List<PhotonPlayer>();

    static PhotonNetwork()
    {
        Engine.OnReset += () =>
        {
            Disconnect();
            gameVersion = null;
            player = new PhotonPlayer("");
            destroyedPlayerObjects.Clear();
            PlayMakerPhotonProxy.lastAuthenticationFailed = false;
            PlayMakerPhotonProxy.lastAuthenticationDebugMessage = null;
        };
    }

    public static bool ConnectUsingSettings(string version)
    {
        gameVersion = version;
        connected = true;
        return true;
    }

    public static bool ConnectToBestCloudServer(string version)
    {
        return ConnectUsingSettings(version);
    }

    /// <summary>Fails when not connected or already in a room; a null name gets a GUID, as the server does.</summary>
    public static bool CreateRoom(string name, bool isVisible, bool isOpen, byte maxPlayers)
    {
        if (!connected || roomName != null)
            return false;
        roomName = name ?? Guid.NewGuid().ToString();
        return true;
    }

    public static void Destroy(GameObject targetGo)
    {
        UnityEngine.Object.Destroy(targetGo);
    }

    public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
    {
        destroyedPlayerObjects.Add(targetPlayer);
    }

    public static void Disconnect()
    {
        connected = false;
        roomName = null;
        otherPlayers = new PhotonPlayer[0];
    }
}

public class PlayMakerPhotonProxy : MonoBehaviour
{
    public static bool lastAuthenticationFailed;
    public static string lastAuthenticationDebugMessage;
}
