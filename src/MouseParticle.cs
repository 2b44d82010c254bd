/*
 * Publishes itself as a static instance in Start. StartTutorial parents this object under HandMe
 * so it follows that object, and StopTutorial detaches it and moves it back to the world origin.
 */
using UnityEngine;

public class MouseParticle : MonoBehaviour {

	public ParticleSystem pInput;
	public ParticleSystem pTutorial;
	public static  MouseParticle instance;
	public GameObject HandMe;
	public float Distance = 10f;
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		

	}

	public void StartTutorial(){
		gameObject.transform.parent = HandMe.transform;

	}

	public void StopTutorial(){
		gameObject.transform.parent = null;
		gameObject.transform.position = Vector3.zero;
	}

}
