/*
 * On OnMouseDownMT, broadcasts EventName through Messenger only if its event table has that key.
 */
using UnityEngine;

public class Caltavel_DestroyView : MonoBehaviour
{
	public GameObject View;
	public string EventName;

	void OnMouseDownMT()
	{
		if(Messenger.eventTable.ContainsKey(EventName))
			Messenger.Broadcast(EventName);
	}
}
