/*
 * Runs the player ship. Each frame it moves right, lifts while input is held, steers the camera,
 * drains the power-up bar, checks for an obstacle just ahead and reports the energy value line to
 * GameManager. Trigger contacts collect stars, start one power-up at a time or refill energy.
 * InGamePlayer gates the physics body and all per-frame logic, and ParallaxManager reads it to
 * pause scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour
{
	[Header("Control Proprieties")]
	[SerializeField] private float 				moveSpeed;
	[SerializeField] private float 				smoothCameraParameter;
	[SerializeField] private float 				limitDifficulty;
	[SerializeField] private float 				jumpForce;
	[SerializeField] private float 				distRayCastInjuries;

	[Header("Bar Energy Control Proprieties")]
	[SerializeField] private float 				speedEnergyBarDecrease;
	[SerializeField] private float 				speedPowerUpBarDecrease;
	
	[Header("Game Object Proprieties")]
	[SerializeField] private GameObject 		propellerShip;
	[SerializeField] private GameObject 		brakeShip;
	[SerializeField] private GameObject 		injurie;
	[SerializeField] private GameObject 		bigPlayer;
	[SerializeField] private GameObject 		shieldPlayer;
	[SerializeField] private GameObject 		magnetPlayer;
	
	[Header("PowerUp Proprieties")]
	[SerializeField] private Transform 			pivotPowerUpBar;

	[Header("Other Proprieties")]
	[SerializeField] private LayerMask 			whatIsObstacle;
	[SerializeField] private List<Sprite> 		players = new List<Sprite>();
	[SerializeField] private List<Sprite> 		bigPlayers = new List<Sprite>();
	private float 				spriteBlinkingTotalDuration = 0.5f;
	private float 				spriteBlinkingTotalTimer;
	private float 				line 	= 1.0f;
	private float 				linePowerUp 	= 1.0f;
	private GameObject 			obstacle;
	private GameObject 			ground;
	private Rigidbody2D 		playerRigidbody;
	private bool 				inGamePlayer;
	private bool 				inPowerUpPlayer;
	private Animator 			animPlayer;
	private GameManager 		enlaceGameManager;

	public bool InGamePlayer
	{
		get { return inGamePlayer; }
		set { inGamePlayer = value; }
	}

	void Awake()
	{
		// This sets gravity for all 2D physics, not just this body.
		Physics2D.gravity = new Vector2 (0, -10.5f);

		GetComponent<SpriteRenderer>().enabled = false;
		// The sprite is chosen by matching asset names to Constans.selectPlayer, and bigPlayers is
		// read at the same index, so both lists must share an order. With no match, the default
		// sprite stays.
		for (int i = 0; i < players.Count; i++)
		{
			if (players [i].name == Constans.selectPlayer)
			{
				GetComponent<SpriteRenderer>().sprite = players [i];
				bigPlayer.GetComponent<SpriteRenderer>().sprite = bigPlayers [i];
			}
		}
		GetComponent<SpriteRenderer> ().enabled = true;
		inGamePlayer 					= true;
	}

	void Start ()
	{
		enlaceGameManager 				= FindObjectOfType<GameManager>();
		playerRigidbody 				= GetComponent<Rigidbody2D>();
		animPlayer 						= GetComponent<Animator>();
	}
	
	void Update ()
	{
		playerRigidbody.simulated 	= InGamePlayer;

		if (!InGamePlayer)
		{
			return;
		}

		transform.Translate (Vector3.right * moveSpeed * Time.deltaTime);
		propellerShip.SetActive (false);
		brakeShip.SetActive (true);

		// Force is added on every frame the input is held, so the lift depends on frame rate and
		// hold time. A touch counts only while it is stationary.
		if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary))
		{
			playerRigidbody.AddForce(new Vector2(0.0f, jumpForce));
			propellerShip.SetActive (true);
			brakeShip.SetActive (false);
		}

		if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
		{
			FindObjectOfType<SoundManager> ().ApplySound (5);
		}

		FollowCamera ();

		if (inPowerUpPlayer)
		{
			linePowerUp 		-= Time.deltaTime * speedPowerUpBarDecrease;
			BehaviorPowerUpBar (linePowerUp);
		}

		// Battery pickups add energy without a limit, so it is capped here.
		if (line > 1)
		{
			line 				= 1.0f;
		}

		obstacle 				= RayCastReturnObject ();

		// A running power-up ignores obstacles. Otherwise the ship stops and energy drains at
		// twice speedEnergyBarDecrease per second while an obstacle is ahead.
		if (obstacle != null && !inPowerUpPlayer)
		{
			playerRigidbody.velocity = new Vector2 (0, 0);
			line 			-= Time.deltaTime * (speedEnergyBarDecrease + speedEnergyBarDecrease);
			InjurieMethod ();
		}
		else
		{
			animPlayer.SetBool ("Hit", false);
			injurie.SetActive (false);
		}

		enlaceGameManager.BehaviorBarEnergy (line);
		CheckDifficulty ();
	}

	private void FollowCamera()
	{
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(transform.position.x + 5, 0, -10), smoothCameraParameter * Time.deltaTime);
	}

	private void InjurieMethod()
	{
		// The timer resets only when it reaches 0.5 s, which is about 30 frames of contact at 60
		// fps, and then the obstacle is removed. Until then the hit animation and injury effect
		// show.
		spriteBlinkingTotalTimer += Time.deltaTime;

		if(spriteBlinkingTotalTimer >= spriteBlinkingTotalDuration)
		{
			FindObjectOfType<SoundManager> ().ApplySoudInjurie ();
			obstacle.SetActive(false);
			obstacle 				= null;
			spriteBlinkingTotalTimer = 0.0f;
			animPlayer.SetBool ("Hit", false);
			injurie.SetActive (false);
			return;
		}

		animPlayer.SetBool ("Hit", true);
		injurie.SetActive (true);
	}

	private GameObject RayCastReturnObject()
	{
		RaycastHit2D hit 	= Physics2D.Raycast (transform.position, Vector2.right, distRayCastInjuries, whatIsObstacle);
 
		Debug.DrawRay(transform.position, new Vector3(distRayCastInjuries, 0.0f, 0.0f), Color.red);
		
		// A hit counts only on whatIsObstacle layers within distRayCastInjuries to the right, and
		// only if the tag contains Obstacle.
		if (hit.collider != null)
		{
			if (hit.collider.tag.Contains("Obstacle"))
			{
				return hit.collider.gameObject;
			}
		}
		return null;
	}

	private void BehaviorPowerUpBar(float behaviorFloat)
	{
		// The scale is checked before it is set, so the power-up ends on the frame after
		// linePowerUp drops below zero. Ending it restores the normal ship and refills the bar and
		// linePowerUp for the next pickup.
		if (pivotPowerUpBar.localScale.x < 0.0f)
		{
			inPowerUpPlayer 															= false;
			pivotPowerUpBar.parent.gameObject.SetActive(false);
			pivotPowerUpBar.localScale 													= new Vector3 (1.0f, pivotPowerUpBar.localScale.y, pivotPowerUpBar.localScale.z);

			bigPlayer.SetActive (false);
			shieldPlayer.SetActive (false);
			magnetPlayer.SetActive (false);
			GetComponent<SpriteRenderer> ().enabled 									= true;
			linePowerUp 																= 1.0f;
		}
		else if (behaviorFloat > 1)
		{
			pivotPowerUpBar.localScale 													= new Vector3 (1.0f, pivotPowerUpBar.localScale.y, pivotPowerUpBar.localScale.z);
		}
		else
		{
			pivotPowerUpBar.localScale 													= new Vector3 (behaviorFloat, pivotPowerUpBar.localScale.y, pivotPowerUpBar.localScale.z);
		}
	}

	private void CheckDifficulty()
	{
		if (transform.position.x > 0)
		{
			// At x = 700 the speed rises by 0.1 per second, and the rise grows the farther the
			// ship goes.
			moveSpeed 						+= (transform.position.x / 7000) * Time.deltaTime;
			smoothCameraParameter 			+= (transform.position.x / 7000) * Time.deltaTime;

			// At the cap, camera smoothing is also set to limitDifficulty.
			if (moveSpeed >= limitDifficulty)
			{
				moveSpeed 					= limitDifficulty;
				smoothCameraParameter 		= limitDifficulty;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "Item")
		{
			col.gameObject.SetActive(false);

			Constans.scoreStars.add (1);

			FindObjectOfType<GameManager> ().SetScoreInterfaz ();
			FindObjectOfType<SoundManager> ().ApplySound (0);
		}
		else if(col.tag == "Big")
		{
			col.gameObject.SetActive (false);
			// The pickup is used up even while another power-up runs, but it then has no effect.
			if (!inPowerUpPlayer)
			{
				inPowerUpPlayer 											= true;
				pivotPowerUpBar.parent.gameObject.SetActive(true);
				bigPlayer.SetActive (true);
				GetComponent<SpriteRenderer> ().enabled 					= false;
				// Starting Big places the ship at y = -1.
				transform.position 											= new Vector3 (transform.position.x, -1.0f, transform.position.z);

				FindObjectOfType<SoundManager> ().ApplySoundPowerUp ();
			}
		}
		else if(col.tag == "Magnet")
		{
			col.gameObject.SetActive (false);
			if (!inPowerUpPlayer)
			{
				inPowerUpPlayer 											= true;
				pivotPowerUpBar.parent.gameObject.SetActive(true);
				magnetPlayer.SetActive (true);

				FindObjectOfType<SoundManager> ().ApplySoundPowerUp ();
			}
		}
		else if(col.tag == "Shield")
		{
			col.gameObject.SetActive (false);
			if (!inPowerUpPlayer)
			{
				inPowerUpPlayer 											= true;
				pivotPowerUpBar.parent.gameObject.SetActive(true);
				shieldPlayer.SetActive (true);
				
				FindObjectOfType<SoundManager> ().ApplySoundPowerUp ();
			}
		}
		else if(col.tag == "Battery")
		{
			col.gameObject.SetActive (false);
			// Each battery adds 0.12 energy; Update caps line at 1 on its next frame.
			line 															+= 0.12f;
			FindObjectOfType<SoundManager> ().ApplySoundPowerUp ();
		}
	}
}
