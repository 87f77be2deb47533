using UnityEngine;

/// <summary>
/// Force-driven follower for a 3D Rigidbody. Each physics step it either pursues a point set by
/// MoveRBToPosition/BeamRBToPosition ("send" mode) or trails the object named "Nelly".
/// </summary>
public class RB3DScript : MonoBehaviour {
	public Vector2 maximumSpeed;
	public Vector2 distance;
	private Rigidbody rb;
	private GameObject nelly;
	
	private Vector3 moveTo;
	public Vector2 lastNellyPos;
	private Vector3 toGoFor;
	
	private Transform nellyTransform;
	
	public bool send;
	
	private bool disableHorizontal, disableVertical,
				disableHorizontalAfterSend, disableVerticalAfterSend,
				goToNelly, waitForNellyMovement;
	
	// Use this for initialization
	void Start ()
	{
		rb = GetComponent<Rigidbody>();
		nelly = GameObject.Find("Nelly");
		
		// A zero vector counts as "unset", so an inspector value of exactly (0,0) can never be
		// kept; both axes fall back to 2.5.
		if (maximumSpeed == Vector2.zero)	//Default Maximum Speed. If speed is set in inspector, then no extra values are necessary.
		{
			maximumSpeed.x = 2.5f;
			maximumSpeed.y = 2.5f;
		}
		if (distance == Vector2.zero)	//Default Distance to Nelly. If distance is set in inspector, then no extra values are necessary.
		{
			distance.x = 2.8f;
			distance.y = 2.8f;
		}
	}
	
	/// <summary>
	/// This function moves the RB in a specific position.
	/// </summary>
	/// <param name="pos">This is the position to move to. The Rigidbodies distance to Nelly will still remain, so it's never going to be exactly on the position.</param>
	/// <param name="goToNellyAfterwards">A magic value. Ignore this value as it handles the behaviour of when the RB should go to Nelly after the moving process finishes and is still set to true. Use BeamRBToPosition otherwise.</param>
	public void MoveRBToPosition(Vector3 pos, bool goToNellyAfterwards = false)
	{
		moveTo = pos;
		send = true;
		goToNelly = goToNellyAfterwards;
	}
	
	/// <summary>
	/// This function positions the RB in a specific position with no delay.
	/// </summary>
	/// <param name="pos">This is the position to move to. The Rigidbodies distance to Nelly will still remain, so it's never going to be exactly on the position.</param>
	/// <param name="goToNellyAfterwards">A magic value. This handles the behaviour of when the RB should go to Nelly after the movement process finishes and this value is still set to true. Use MoveRBToPosition otherwise.</param>
	public void BeamRBToPosition(Vector3 pos, bool goToNellyAfterwards = false)
	{
		// The transform is moved instantly, but send mode still runs afterwards, so the body
		// settles on pos through FixedUpdate before following resumes.
		gameObject.transform.position = pos;
		moveTo = pos;
		send = true;
		goToNelly = goToNellyAfterwards;
	}
	
	/// <summary>
	/// This function disables horizontal movement. Therefore the RB wont follow Nelly with an X offset.
	/// </summary>
	public void DisableHorizontalMovement()
	{
		disableHorizontal = true;
	}
	
	/// <summary>
	/// This function disables vertical movement. Therefore the RB wont follow Nelly with an Y offset.
	/// </summary>
	public void DisableVerticalMovement()
	{
		disableVertical = true;
	}
	
	/// <summary>
	/// This function enables horizontal movement.
	/// </summary>
	public void EnableHorizontalMovement()
	{
		disableHorizontal = false;
	}
	
	/// <summary>
	/// This function enables vertical movement.
	/// </summary>
	public void EnableVerticalMovement()
	{
		disableVertical = false;
	}
	
	/// <summary>
	/// This function disables horizontal movement after the next movement. Therefore the RB wont follow Nelly with an X offset afterwards.
	/// </summary>
	public void DisableHorizontalMovementAfterMovement()
	{
		disableHorizontalAfterSend = true;
	}
	
	/// <summary>
	/// This function disables vertical movement after the next movement. Therefore the RB wont follow Nelly with an Y offset afterwards.
	/// </summary>
	public void DisableVerticalMovementAfterMovement()
	{
		disableVerticalAfterSend = true;
	}
	
	/// <summary>
	/// If the RB got moved to another position. And you call this function, then the RB returns to Nelly.
	/// </summary>
	public void FollowNellyAgain()
	{
		send = false;
	}
	
	void FixedUpdate()
	{
		if (send)
		{
			// The full offset is recomputed every step; AddForce below receives this offset after
			// clamping, so force grows with distance up to maximumSpeed.
			toGoFor = moveTo - rb.position;
			
			// Dead zone only applies once the body has nearly stopped on all three axes, so a
			// moving body still closes in fully. Example with distance 2.8: an offset of 2.0 while
			// at rest becomes 0.
			if (System.Math.Abs(rb.velocity.x) <= 0.1f)
			{
				if (System.Math.Abs(rb.velocity.y) <= 0.1f)
				{
					if (System.Math.Abs(rb.velocity.z) <= 0.1f)
					{
						if (toGoFor.x < distance.x && toGoFor.x > -distance.x) toGoFor.x = 0;
						if (toGoFor.y < distance.y && toGoFor.y > -distance.y) toGoFor.y = 0;
					}
				}
			}

			if (disableVertical)
			{
				toGoFor.y = 0;
			}
			else {
				toGoFor.y = Mathf.Clamp(toGoFor.y, -maximumSpeed.y, maximumSpeed.y);
			}
			
			if (disableHorizontal)
			{
				toGoFor.x = 0;
			}
			else {
				toGoFor.x = Mathf.Clamp(toGoFor.x, -maximumSpeed.x, maximumSpeed.x);
			}

			// Z is clamped with the Y limit; no Z limit exists in maximumSpeed.
			toGoFor.z = Mathf.Clamp(toGoFor.z, -maximumSpeed.y, maximumSpeed.y);
			
			rb.AddForce(toGoFor);
			
			// Arrival is tested after the dead zone and the disable flags, so a disabled or
			// in-zone axis counts as arrived. Z is not checked.
			if (System.Math.Abs(toGoFor.x) < 0.01f 
			&& System.Math.Abs(toGoFor.y) < 0.01f)
			{
				send = false;
				// Without goToNelly the body stays put until Nelly moves 0.5 or more from the last
				// recorded position, instead of snapping back at once.
				if (!goToNelly) waitForNellyMovement = true;
				
				// Pending "after movement" locks take effect only at arrival, and each is used
				// once.
				if (disableVerticalAfterSend)
				{
					disableVertical = true;
					disableVerticalAfterSend = false;
				}
				
				if (disableHorizontalAfterSend)
				{
					disableHorizontal = true;
					disableHorizontalAfterSend = false;
				}
			}
		}
		else if (nelly)	//Normalmodus. Der RB folgt Nelly
		{
			// The first follow step only caches the transform and applies no force.
			if (nellyTransform == null)
			{
				nellyTransform = nelly.transform; //assign this value so that we dont have to call nelly.transform which is pretty expensive
			}
			else
			{
				// The target is lifted above Nelly by 3.5 times its Y scale.
				Vector2 nellyPos = new Vector2(nellyTransform.position.x, nellyTransform.position.y + nellyTransform.localScale.y * 3.5f);
				if (waitForNellyMovement)
				{
					// Returning early applies no force at all this step, so the body drifts on its
					// own velocity.
					if (Vector2.Distance(nellyPos, lastNellyPos) < 0.5f) return;
					waitForNellyMovement = false;
				}
				lastNellyPos = nellyPos;
				
				// Z pulls the body toward a fixed depth 21 units in front of the main camera's Z.
				// Camera.main is queried every step.
				toGoFor = new Vector3(nellyPos.x - rb.position.x, nellyPos.y - rb.position.y, (21f + Camera.main.transform.position.z) - rb.position.z);	//z distance should be fixed.

				if (disableVertical)
				{
					toGoFor.y = 0;
				}

				if (disableHorizontal)
				{
					toGoFor.x = 0;
				}
				
				if (System.Math.Abs(rb.velocity.x) <= 0.1f)
				{
					if (System.Math.Abs(rb.velocity.y) <= 0.1f)
					{
						if (System.Math.Abs(rb.velocity.z) <= 0.1f)
						{
							if (toGoFor.x < distance.x && toGoFor.x > -distance.x) toGoFor.x = 0;
							if (toGoFor.y < distance.y && toGoFor.y > -distance.y) toGoFor.y = 0;
						}
					}
				}
				
				toGoFor.x = Mathf.Clamp(toGoFor.x, -maximumSpeed.x, maximumSpeed.x);
				toGoFor.y = Mathf.Clamp(toGoFor.y, -maximumSpeed.y, maximumSpeed.y);
				toGoFor.z = Mathf.Clamp(toGoFor.z, -maximumSpeed.y, maximumSpeed.y);
			
				rb.AddForce(toGoFor);
			}
		}
		else
		{
			// Retries the lookup each step until an object named "Nelly" exists.
			nelly = GameObject.Find("Nelly");
		}
	}
}
