/*
 * Back starts the object named pauseFriend, with no argument, through the object provider.
 */
using UnityEngine;

public class InGameMenuFriendUI : MonoBehaviour {
	void BackEvent() {
		GameObjectProvider.Instance.StartupObject("pauseFriend", null);
	}
}
