/*
 * Drives the player's ball. Tap and swipe input from static Gesture events is turned into world
 * points and stored. FixedUpdate uses that input only while a game runs and no popup is shown: it
 * applies impulses, scores a hit, spawns a Point popup and plays a sound. Wall collisions are
 * counted through the scene's Arrow, and a floor bounce after a kick ends the game or spends
 * charge; outside play, pending input is dropped and spin decays.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	private Vector3? _startDrag;
	private Vector3? _endDrag;
	/// <summary>
	/// Set once a swipe has been used or input dropped, so the same swipe cannot act again until
	/// SwipeEnd clears it.
	/// </summary>
	private bool _resetSwipe;
	private Vector2? _hitPoint;
	private Ray _ray;
	private ParticleSystem _particleSystem;
	private float _resetTime;
	
	void Start () 
	{
		_particleSystem = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
		Gesture.onMouse1DownE += Down;
		Gesture.onTouchDownE += Down;
		Gesture.onDraggingStartE += DragStart;
		Gesture.onDraggingEndE += DragEnd;
		Gesture.onSwipeEndE += SwipeEnd;
		Gesture.onSwipingE += Swiping;
	}
	
	void OnDestroy() 
	{
		// Gesture events are static and outlive this object, so they must be removed here or the
		// destroyed ball would keep receiving input.
		Gesture.onMouse1DownE -= Down;
		Gesture.onTouchDownE -= Down;
		Gesture.onDraggingStartE -= DragStart;
		Gesture.onDraggingEndE -= DragEnd;
		Gesture.onSwipeEndE -= SwipeEnd;
		Gesture.onSwipingE -= Swiping;
	}

	void Swiping(SwipeInfo sw)
	{
		if (!_resetSwipe)
		{
			// Adding 10 to z maps the screen point onto a plane 10 units in front of the main
			// camera.
			_startDrag = Camera.mainCamera.ScreenToWorldPoint((Vector3)sw.startPoint + new Vector3(0,0,10));
			_endDrag = Camera.mainCamera.ScreenToWorldPoint((Vector3)sw.endPoint + new Vector3(0,0,10));
		}
	}

	void SwipeEnd(SwipeInfo sw)
	{
		_startDrag = null;
		_endDrag = null;
		_resetSwipe = false;
	}
	
	void SwipeStart(SwipeInfo sw)
	{
		_startDrag = Camera.mainCamera.ScreenToWorldPoint((Vector3)sw.startPoint + new Vector3(0,0,10));
	}

	void DragEnd(DragInfo dragInfo)
	{
		_endDrag = Camera.mainCamera.ScreenToWorldPoint((Vector3)dragInfo.pos + new Vector3(0,0,10));
	}
	
	void DragStart(DragInfo dragInfo)
	{
		_startDrag = Camera.mainCamera.ScreenToWorldPoint((Vector3)dragInfo.pos + new Vector3(0,0,10));
	}
	
	void Down(Vector2 pos)
	{
		pos = Camera.mainCamera.ScreenToWorldPoint((Vector3)pos + new Vector3(0,0,10));
		// Only taps within 2 world units of the ball's centre register; the point is applied on
		// the next FixedUpdate.
		if (Vector2.Distance(transform.position, pos) <= 2f)
		{
			_hitPoint = pos;
		}	
	}

	void FixedUpdate()
	{
		if (GameManager.InGame && GameManager.PopupScript.State == PopupScript.PopupState.Hide)
		{
			if (_hitPoint != null)
			{
				Vector2 cannonNormal = ((Vector2)transform.position - (Vector2)_hitPoint).normalized;
				// Taking the absolute y makes the push always upward, so a tap above the ball acts
				// like one mirrored below it.
				cannonNormal = new Vector2(cannonNormal.x, Mathf.Abs(cannonNormal.y));
				
				rigidbody.velocity = Vector3.zero;
				
				/**********************/
				/*        BONUS       */
				/**********************/
				Vector2 distance = (Vector2) _hitPoint - (Vector2)transform.position;
				Vector3 bonus = new Vector3(distance.y * 2, -distance.x * 2, 0);
				rigidbody.AddTorque(bonus * 10, ForceMode.Impulse);
				/*********************/
				/*********************/
				
				if (distance.y > 0)
				{
					distance = new Vector3(distance.x, -distance.y, 0);
				}
				float cannonStrenght = 5;
				
				// A tap straight under the ball gives normal (0, 1) and force (0, 10); one at 45
				// degrees below and to the left gives about (3.5, 8.5).
				Vector3 bonusPoint = cannonNormal * cannonStrenght + Vector2.up * 5;

				rigidbody.AddForce(bonusPoint, ForceMode.Impulse);
				GameManager.Score.AddBallHit();
				Point point = (Point)GameManager.ReusableObjectsFactory.RiseReusableObject(ReusableObjectType.Point);
				point.Reset(GameManager.Score.BallHit, (Vector3)_hitPoint, cannonNormal);
				point.Activate();
				GameManager.IsPlaying = true;
				// Stamps the kick time so that the floor contact made during the kick is ignored
				// in OnCollisionEnter.
				_resetTime = Time.realtimeSinceStartup;
				GameManager.FX_BallHit.PlayFX(bonusPoint.y / 10);
				_hitPoint = null;
			}

			if (_startDrag != null && _endDrag != null)
			{
				Vector3 direction = (((Vector3)_endDrag) - ((Vector3)_startDrag)).normalized;
				
				// Only upward swipes act; the swipe segment must cross a collider, and velocity is
				// zeroed even when that collider is not the ball.
				if (direction.y > 0)
				{
					RaycastHit hit;
					float strenght = 10f;
					if (Physics.Linecast((Vector3)_startDrag, (Vector3)_endDrag, out hit))
					{
						rigidbody.velocity = Vector3.zero;
						if (hit.collider == collider)
						{
							Vector3 forceApplied = direction * strenght;
							rigidbody.AddForce(forceApplied, ForceMode.Impulse);
							
							GameManager.Score.AddBallHit();
							Point point = (Point)GameManager.ReusableObjectsFactory.RiseReusableObject(ReusableObjectType.Point);
							point.Reset(GameManager.Score.BallHit, transform.position, direction);
							point.Activate();
							GameManager.IsPlaying = true;
							_resetTime = Time.realtimeSinceStartup;
							GameManager.FX_BallHit.PlayFX(forceApplied.y / 10);
						} 
	
						_startDrag = null;
						_endDrag = null;
						_resetSwipe = true;
					}
				}
			}
		} else
		{
			_startDrag = null;
			_endDrag = null;
			_resetSwipe = true;
			_hitPoint = null;
			// Spin decays by 5% each physics step while play is paused or over.
			rigidbody.angularVelocity = rigidbody.angularVelocity * .95f;
		}
	}
	
	void Update()
	{
		if (!_particleSystem.isPlaying && GameManager.Score.IsChargeMode)
		{
			_particleSystem.Play();
		} else if (_particleSystem.isPlaying && !GameManager.Score.IsChargeMode)
		{
			_particleSystem.Stop();
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "WallLeft")
		{
			GameManager.FX_GoalpostHit.PlayFX(collision.impactForceSum.magnitude / 10);
			// The Arrow decides whether this wall is the active one; only then does a Point appear
			// at the first contact.
			if (GameObject.Find("Arrow").GetComponent<Arrow>().LeftCollision())
			{
				Point point = (Point)GameManager.ReusableObjectsFactory.RiseReusableObject(ReusableObjectType.Point);
				point.Reset(GameManager.Score.WallHit, collision.contacts[0].point, collision.impactForceSum.normalized);
				point.Activate();
			}
		}
		else if (collision.gameObject.tag == "WallRight")
		{
			GameManager.FX_GoalpostHit.PlayFX(collision.impactForceSum.magnitude / 10);
			if (GameObject.Find("Arrow").GetComponent<Arrow>().RightCollision())
			{
				Point point = (Point)GameManager.ReusableObjectsFactory.RiseReusableObject(ReusableObjectType.Point);
				point.Reset(GameManager.Score.WallHit, collision.contacts[0].point, collision.impactForceSum.normalized);
				point.Activate();
			}
		}
		
		else if (collision.gameObject.tag == "Floor")
		{
			// SPECIAL FLOOR
			if (Time.realtimeSinceStartup - _resetTime > .1f)
			{
				GameManager.FX_BallBounceGrass.PlayFX(collision.impactForceSum.magnitude / 10);
				// END SPECIAL FLOOR
				if (GameManager.IsPlaying && GameManager.InGame && GameManager.Score.Points >= 100 && !GameManager.InTutorial)
				{
						if (GameManager.Score.IsChargeMode)
						{
							GameManager.Score.ResetCharge();
						} else
						{
							GameManager.GameOver();
						}
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(GameManager.InTutorial) if(GameManager.TutorialManager != null) if(other.tag == "TutorialLine") GameManager.TutorialManager.HitLine();	
		if(other.tag == "Star") GameManager.Score.AddStar();
	}
}
