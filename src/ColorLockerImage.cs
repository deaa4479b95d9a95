/*
 * Stretches this object vertically every frame to fill the gap between the top and bot renderers,
 * while counter-scaling its child lock so the lock keeps its proportions. Awake measures the
 * renderer height at y scale 1, turns it into screen-scaled units and then collapses the object to
 * zero height until Update sizes it.
 */
using UnityEngine;

public class ColorLockerImage : MonoBehaviour {

	public static	ColorLockerImage instance;

	public Renderer top;
	public Renderer bot;
	
	float originalSize;

	GameObject lockObject;

	void Awake () {

		// The object is destroyed when no rewarded video manager instance exists.
		if (MyAdsVideoManager.instance == null) {
			GameObject.Destroy(gameObject);
				}
		instance = this;

		lockObject = gameObject.FindChild ("lock");

		transform.localScale=new Vector3(transform.localScale.x,1.0f,transform.localScale.z);

		// This is the height at scale 1, scaled by Screen.height/510, and Update divides by it to
		// get the y scale.
		originalSize = GetComponentInChildren<Renderer> ().bounds.size.y*Screen.height/510.0f;

		transform.localScale=new Vector3(transform.localScale.x,0.0f,transform.localScale.z);

	}
	
	// Update is called once per frame
	void Update () {
		
		if (top == null || bot == null) {
			return;
				}


	



		var topH=top.bounds.max.y;

		// The bottom edge is raised by 10 units.
		var botH = bot.bounds.min.y + 10.0f;

		float diff = topH - botH;


		float scaleY = diff / originalSize;

		// The midpoint is shifted down by 10 units for each unit of scale.
		float pos=(topH + botH) / 2.0f-10*scaleY;


		transform.localScale=new Vector3(transform.localScale.x,scaleY,transform.localScale.z);

		transform.position = new Vector3 (transform.position.x, pos, transform.position.z);

		// Example: parent x scale 2 and y scale 4 give the child a y scale of 0.5, so the lock
		// ends up 2 wide and 2 tall.
		lockObject.transform.localScale = new Vector3 (1,transform.localScale.x/scaleY,1);
	}

	void OnDestroy(){
				instance = null;
		}
}
