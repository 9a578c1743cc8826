/*
 * Lets the player tap a 3D item in the equip room to open the shop for its type. The editor reads
 * the mouse and devices read the first touch. A press over UI is ignored. Otherwise a physics ray
 * from camObject must hit this object itself, and then EquipRoom.Open_ShopByType is called with
 * this object's type.
 */
using UnityEngine;

public class EquipRoomItemSelect : MonoBehaviour
{
	public Camera					camObject;
	public ItemType					type;

	void Update ()
	{
		if (Application.isEditor)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = camObject.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				var ped = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
				ped.position = Input.mousePosition;
				var raycastResults = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
				// Any UI raycast hit under the cursor ends the check, so clicks on buttons do not
				// fall through to the 3D item.
				UnityEngine.EventSystems.EventSystem.current.RaycastAll(ped, raycastResults);

				if (raycastResults.Count > 0)
					return;

				// The hit must belong to this very GameObject. Another item's collider in front
				// blocks the tap.
				if ( Physics.Raycast(ray, out hit)  && hit.transform.gameObject == this.gameObject )
				{
					EquipRoom equipRoom = FindObjectOfType<EquipRoom>();
					equipRoom.Open_ShopByType(type);
				}
			}
		}
		else
		{
			if (Input.touchCount > 0)
			{
				// Only the first touch, and only in its Began phase, is considered, so holds and
				// drags do not trigger again.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Ray ray = camObject.ScreenPointToRay(Input.GetTouch(0).position);

					// The touch's fingerId is passed so the UI test checks that specific touch.
					if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touches [0].fingerId))
						return;

					RaycastHit hit;
					if ( Physics.Raycast(ray, out hit) && hit.transform.gameObject == this.gameObject )
					{
						EquipRoom equipRoom = FindObjectOfType<EquipRoom>();
						equipRoom.Open_ShopByType(type);
					}
				}
 			}
		}
	}
}
