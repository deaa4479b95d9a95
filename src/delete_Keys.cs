/*
 * Adds a context-menu item, go, to the component that deletes all PlayerPrefs keys.
 */
using UnityEngine;

public class delete_Keys : MonoBehaviour {
	
	
	
	[ContextMenu("go")]
	void go(){PlayerPrefs.DeleteAll();}
}
