using UnityEngine;

/// <summary>
/// Sets notUpr while a rigidbody tagged "car" overlaps this trigger; it is cleared on exit.
/// </summary>
public class uprPlane2 : MonoBehaviour {

	public static bool notUpr;

	// Use this for initialization
	void Start () {
		notUpr = false;
		}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay(Collider coll) {
		if(coll.attachedRigidbody.tag == "car")
		{
				notUpr = true;
		}
		
	}
	
	void OnTriggerExit(Collider coll1) {
		if(coll1.attachedRigidbody.tag == "car")
		{
				notUpr = false;
		}
		
	}
}
