/*
 * Runs a boarding stop. While both trigger flags are set, a fill image grows toward full. Once it
 * passes 0.9, the bus is frozen, the doors open, the animation camera takes over and every
 * passenger starts walking. When Count_Pessenger reaches the passenger count, the doors close.
 * Three seconds later play resumes, coins are added and this stop removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerCheckEnter : MonoBehaviour {

	public GameObject coinsParticle;

	private bool startCalculatingDistance;
	public GameObject player;
	private float distance;
	private float timer;
	public GameObject imageComplete;
	private bool oneTime;
	private bool checkTrigger = true;
	public PessengerAI[] pessengers;
	public GameObject Buscontrols;
	public GameObject ControlsCanvas;
	public GameObject Next_Destinaion;
	public int Count_Pessenger;

	public RCCCarCamera CamTarget;
	public GameObject AnimCamera;
	public GameObject RccCamera;
	public PlayDoorAnimation Doors;
	public bool FirstTrigger;
	public bool SecondTrigger;
	public MeshRenderer[] sprites;
	private bool startTimer;

	public int CoinsIncAmount;

	void Start()
	{
		checkTrigger = true;
		startTimer = false;
		FirstTrigger = false;
		SecondTrigger = false;
		Doors = FindObjectOfType(typeof(PlayDoorAnimation)) as PlayDoorAnimation;
		AnimCamera.SetActive(false);
		RccCamera.SetActive(true);
		Count_Pessenger = 0;
		once = true;
		Next_Destinaion.SetActive(false);
		Invoke("Initialize", 1.0f);
		startCalculatingDistance = false;
		timer = 0.0f;
		oneTime = true;
	}

	void Update(){
		// checkTrigger is cleared once the threshold is reached, so leaving the zone after that no
		// longer resets the fill.
		if (checkTrigger) 
		{
			// SecondTrigger alone leaves the state unchanged. FirstTrigger alone, or neither flag,
			// resets the fill to zero. Both flags start the fill.
			if (!FirstTrigger && SecondTrigger) {
				
			}
			else if (!FirstTrigger || !SecondTrigger) {
				startCalculatingDistance = false;
				timer = 0f;
				imageComplete.GetComponent<Image> ().fillAmount = timer;
			} else if (FirstTrigger && SecondTrigger) {
				startTimer = true;
				startCalculatingDistance = true;
			}
		}
		

		// With an empty pessengers array this matches on the first frame, because the count starts
		// at zero.
		if (once && Count_Pessenger == pessengers.Length) 
		{
			Invoke ("ResumePlayMode", 3f);
			Doors.Close ();
			Count_Pessenger = 0;
			once = false;
		}
			
		if(startCalculatingDistance)
		{
			if (timer > 0.9f) 
			{
				checkTrigger = false;
				if (oneTime == true) 
				{
					Timer.start = false;

					for (int i = 0; i < sprites.Length; i++) {
						sprites [i].GetComponent<Renderer> ().enabled = false;
					}

					Doors.Open ();
					AnimCamera.SetActive (true);
					RccCamera.SetActive (false);

					// Buscontrols can still be null here until Initialize runs, one second after
					// Start.
					if (Buscontrols != null) 
					{
						Buscontrols.GetComponent<RCCCarControllerV2> ().enabled = false;
						Buscontrols.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition;
					}

					ControlsCanvas.SetActive (false);


					foreach (PessengerAI p in pessengers) {
						p.Walk = true;
						p.GetComponent<Collider> ().enabled = false;
					}

                    oneTime = false;
				}
			}
			
			if(startTimer)
			{
				// Each frame, Lerp closes a smoothDeltaTime share of the remaining gap to 1. At
				// 0.02 s per frame, the fill passes 0.9 after about 114 frames, which is roughly
				// 2.3 seconds.
				timer = Mathf.Lerp (timer, 1f, Time.smoothDeltaTime);
				imageComplete.GetComponent<Image> ().fillAmount = timer;
			}
			else if(!startTimer)
			{
				timer = 0f;
				imageComplete.GetComponent<Image> ().fillAmount = timer;
			}
		}

	}

	void Initialize()
	{
		Buscontrols = GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// Guards the all-boarded step, so the door close and the delayed resume are scheduled only
	/// once.
	/// </summary>
	bool once = true;

	void ResumePlayMode()
	{

		Next_Destinaion.SetActive (true);

		Timer.start = true;

		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + CoinsIncAmount);

		coinsParticle.SetActive (true);

		// The object is destroyed 1.5 seconds later. The lines below still run in this call.
		Destroy (this.gameObject, 1.5f);

		Buscontrols.GetComponent<RCCCarControllerV2> ().enabled = true;
		ControlsCanvas.SetActive (true);
		Buscontrols.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;

		AnimCamera.SetActive (false);
		RccCamera.SetActive (true);
		startCalculatingDistance = false;
		imageComplete.GetComponent<Image> ().fillAmount = 0f;
	}
}
