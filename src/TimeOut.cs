using UnityEngine;

public class TimeOut : MonoBehaviour {

	public GameObject timeOut;
	// Use this for initialization
	void Start () {
		// Keeps the parent alive across scene loads.
		DontDestroyOnLoad(transform.parent.gameObject);
		timeOut.SetActive(false);
		if(!Database.isTestBuild)  transform.root.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Uses real time since startup, 600 seconds is ten minutes.
		if(Time.realtimeSinceStartup > 600)
		{
			timeOut.SetActive(true);	
		}
	}
}
