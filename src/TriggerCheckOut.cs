/*
 * Runs a drop-off stop. While both trigger flags are set, a fill image grows toward full. Once it
 * passes 0.9, the bus is frozen, coins are added and the doors open. The stop then spawns one
 * passenger prefab at a time, each walking to its own exit target. The stop ends when the static
 * MyCount, raised outside this class, reaches the prefab count: play resumes, the doors close and
 * the object is destroyed. Initialize, invoked one second after Start, sets the spawn origin and
 * the bus.
 */
using UnityEngine;
using UnityEngine.UI;
public class TriggerCheckOut : MonoBehaviour {
	
	private bool startCalculatingDistance;
	public GameObject player;
	private float distance;
	private float timer;
	public GameObject imageComplete;
	private bool oneTime;

	public GameObject[] settingObjects;
	public PessengerAIout[] pessengers;
	public GameObject Buscontrols;
	public GameObject ControlsCanvas;
	public GameObject[] TargetOut;
	float NextPessenger;
	public float Instantiate_Rate;
	public GameObject Instantiate_Origin;
	public GameObject[] Pessengers_to_instantiate;
	int count;
	public bool go;

	public GameObject AnimCamera;
	public GameObject RccCamera;

	public PlayDoorAnimation Doors;
	public Transform[] PathOutAI;
	public bool FirstTrigger;
	public bool SecondTrigger;
	public GameObject Next_Destinaion;

	public GameObject coinsParticle;

	public int CoinsIncAmount;

	/// <summary>
	/// Static, so all instances share one count. Each Start sets it back to zero.
	/// </summary>
	public static int MyCount;
	public MeshRenderer[] sprites;
	private bool startTimer;

	void Start()
	{
		MyCount = 0;
		startTimer = false;
		FirstTrigger = false;
		SecondTrigger = false;
		Doors = FindObjectOfType(typeof(PlayDoorAnimation)) as PlayDoorAnimation;

		Invoke("Initialize", 1.0f);

		go = false;
		startCalculatingDistance = false;
		timer = 0.0f;
		oneTime = true;

		// pessengers must be at least as long as Pessengers_to_instantiate. Each slot receives the
		// component of the matching prefab.
		for (int i = 0; i < Pessengers_to_instantiate.Length; i++)
		{
			pessengers[i] = Pessengers_to_instantiate[i].GetComponent<PessengerAIout>();
		}
	}
	
	void Update()
	{
		// This is checked every frame with no once-flag. An empty prefab array makes it true on
		// the first frame.
		if (MyCount == Pessengers_to_instantiate.Length) {

			ResumePlayMode ();
			Doors.Close ();
			MyCount = 0;
		}

		// Unlike the boarding stop, these checks run every frame. Leaving the zone after the
		// threshold resets the fill again, but the one-time block does not repeat.
		if (!FirstTrigger && SecondTrigger) 
		{

		} 
		else if (!FirstTrigger || !SecondTrigger) 
		{
			startTimer = false;
			startCalculatingDistance = false;
			timer = 0f;
			imageComplete.GetComponent<Image > ().fillAmount = timer;
		} else if (FirstTrigger && SecondTrigger) {
			startTimer = true;
			startCalculatingDistance = true;
		}


		// NextPessenger starts at zero, so the first prefab spawns on the first frame after go is
		// set, then one more every Instantiate_Rate seconds. With a rate of 2 and three prefabs,
		// spawns happen at about t, t+2 and t+4.
		if (go == true && count < Pessengers_to_instantiate.Length) 
		{
			if (Time.time > NextPessenger) 
			{
				NextPessenger = Time.time + Instantiate_Rate;
				GameObject pess = Instantiate (Pessengers_to_instantiate [count], Instantiate_Origin.transform.position, Quaternion.identity);
				// TargetOut is indexed by the same count, so it needs one entry per prefab.
				pess.GetComponent<PessengerAIout> ().Target2 = TargetOut [count].transform;
				pess.GetComponent<PessengerAIout> ().Walk = true;
				count++;
			}
		}

		if(startCalculatingDistance)
		{
			if(timer > 0.9f && oneTime == true)
			{

				for(int i = 0; i < settingObjects.Length; i++)
				{
					Destroy (settingObjects [i]);
				}
				Timer.start = false;


				for (int i = 0; i < sprites.Length; i++) {
					sprites [i].GetComponent<Renderer> ().enabled = false;
				}

				go = true;

				if (Buscontrols != null) {
					Buscontrols.GetComponent<RCCCarControllerV2> ().enabled = false;
					Buscontrols.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition;
				}

				ControlsCanvas.SetActive (false);

				Doors.Open ();

				AnimCamera.SetActive (true);
				RccCamera.SetActive (false);

				oneTime = false;

				coinsParticle.SetActive (true);
				// Coins are added when the doors open, not when play resumes. PlayerPrefs.GetInt
				// returns 0 when the key is absent.
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + CoinsIncAmount);
			}
			
			if(startTimer == true)
			{
				timer = Mathf.Lerp (timer, 1f, Time.smoothDeltaTime);
				imageComplete.GetComponent<Image > ().fillAmount = timer;
			}
			else if(startTimer == false)
			{
				timer = 0f;
				imageComplete.GetComponent<Image > ().fillAmount = timer;
			}
		}
	}
	void Initialize()
	{
		// Replaces any inspector value with the scene object named Target_Enter.
		Instantiate_Origin =  GameObject.Find("Target_Enter");

		Buscontrols = GameObject.FindGameObjectWithTag("Player");
	}

	void ResumePlayMode()
	{
		if (Next_Destinaion != null) {
			Next_Destinaion.SetActive (true);
		}

		Timer.start = true;

		Destroy (this.gameObject, 1.5f);

		// Buscontrols is used here without a null check, unlike in the threshold block.
		Buscontrols.GetComponent<RCCCarControllerV2> ().enabled = true;
		ControlsCanvas.SetActive (true);
		Buscontrols.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;

		AnimCamera.SetActive (false);
		RccCamera.SetActive (true);

		startCalculatingDistance = false;
		imageComplete.GetComponent<Image> ().fillAmount = 0f;
	}

}
