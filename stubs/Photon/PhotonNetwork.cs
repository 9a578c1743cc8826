// Stands in for Photon Unity Networking 1.x (PhotonNetwork, PhotonPlayer) and PlayMaker's Photon
// proxy, as a local stand-in: no game server, only the client's own state (connection and the server
// chosen, the room it created, the objects and players whose objects it destroyed).
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhotonPlayer
{
    public string name;
    public PhotonPlayer(string name) { this.name = name; }
}

public class Room
{
    public string name;
    public bool visible, open;
    public int maxPlayers;
}

public static class PhotonNetwork
{
    public static bool connected { get; private set; }
    public static string gameVersion { get; private set; }
    /// <summary>The server connected to: the cloud region with the best ping, or the one in the
    /// settings file.</summary>
    public static string server { get; private set; }
    /// <summary>The room created, or null when in none.</summary>
    public static Room room { get; private set; }
    public static readonly PhotonPlayer player = new PhotonPlayer("");
    /// <summary>Host-settable: the other players in the room.</summary>
    public static PhotonPlayer[] otherPlayers = new PhotonPlayer[0];
    /// <summary>Players whose objects were destroyed, in call order.</summary>
    public static readonly List<PhotonPlayer> destroyedPlayerObjects = new List<PhotonPlayer>();

    static PhotonNetwork()
    {
        Engine.OnReset += () =>
        {
            Disconnect();
            gameVersion = server = null;
            destroyedPlayerObjects.Clear();
            PlayMakerPhotonProxy.lastAuthenticationFailed = false;
            PlayMakerPhotonProxy.lastAuthenticationDebugMessage = null;
        };
    }

    public static bool ConnectUsingSettings(string version)
    {
        return Connect(version, "settings server");
    }

    public static bool ConnectToBestCloudServer(string version)
    {
        return Connect(version, "best cloud region");
    }

    static bool Connect(string version, string to)
    {
        gameVersion = version;
        server = to;
        connected = true;
        return true;
    }

    /// <summary>Fails when not connected or already in a room; a null name gets a GUID, as the server does.</summary>
    public static bool CreateRoom(string name, bool isVisible, bool isOpen, byte maxPlayers)
    {
        if (!connected || room != null)
            return false;
        room = new Room { name = name ?? Guid.NewGuid().ToString(), visible = isVisible, open = isOpen, maxPlayers = maxPlayers };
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
        room = null;
        otherPlayers = new PhotonPlayer[0];
    }
}

public class PlayMakerPhotonProxy : MonoBehaviour
{
    public static bool lastAuthenticationFailed;
    public static string lastAuthenticationDebugMessage;
}
