/*
 * Each frame when no tutorial is playing, moves the input particles under the mouse and plays them
 * on a left press during a drag, stopping them once Starting turns false. The tutorial particles
 * are started and stopped only by the two public methods.
 */
using UnityEngine;

public class Particalcontrol : MonoBehaviour {

	public ParticleSystem InputPartical;
	public ParticleSystem TutorialPartical;
	public static  Particalcontrol  instance;
	public GameObject HandMe;
	// Use this for initialization
	void Start () {
		instance = this;
		// Stopped at start so the effect shows only after the first qualifying press.
		InputPartical.Stop ();

	}
	
	// Update is called once per frame
	void Update () {
		if (!Word_Generate.WG.TutorialPlayStart) {
			Ray toMousePos = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Places the particles 10 units from the camera along the ray through the cursor.
			Vector3 pointOnRay = toMousePos.GetPoint (10);
			InputPartical.transform.position = pointOnRay;

			if (Input.GetMouseButtonDown(0)&& Word_Generate.WG.Starting) {
				InputPartical.Play ();

			} else if(!Word_Generate.WG.Starting && InputPartical.isPlaying){
				InputPartical.Stop ();
			}

		}

	}

	public void StartTutorial(){
		TutorialPartical.Play ();

	}

	public void StopTutorial(){
		TutorialPartical.Stop ();
	}
}
