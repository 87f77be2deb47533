using UnityEngine;

/// <summary>
/// 2D follower for a Rigidbody2D. Besides trailing Nelly and send mode, it can move along X only
/// (sendHoriz) and keeps the followed point between the border points computed from "Background" in
/// Start.
/// </summary>
public class RBScript : MonoBehaviour {
	public Vector2 maximumSpeed;
	public Vector2 distance;
	private Rigidbody2D rb2D;
	
	private Vector3 moveTo;
	public Vector2 lastNellyPos;
	private Vector2 toGoFor = new Vector2(0, 0);
	
	private Transform nellyTransform;
	
	public bool send, sendHoriz, disableHorizontal, disableVertical,
				disableHorizontalAfterSend, disableVerticalAfterSend,
				goToNelly, onlyUseNellysXValue;
	public float useYValueWhileFollowing,
				allowedXDistanceFromBorder,
				allowedYDistanceFromBorder;
				
	private float leftBorder, rightBorder, upperBorder, lowerBorder;
	public float leftMostPoint, rightMostPoint, 
				 lowestPoint, highestPoint;

	private bool waitForNellyMovement;
	
	// Use this for initialization
	void Start ()
	{
		rb2D = GetComponent<Rigidbody2D>();
		GameObject nelly = GameObject.Find("Nelly");
		
		if (nelly)
		{
			nellyTransform = nelly.GetComponent<Transform>();
		}
		
		//Default Maximum Speed. If speed is set in inspector, then no extra values are necessary.
		if (maximumSpeed == Vector2.zero)
		{
			maximumSpeed.x = 2.5f;
			maximumSpeed.y = 2.5f;
		}

		//Default Distance to Nelly. If distance is set in inspector, then no extra values are necessary.
		if (distance == Vector2.zero)
		{
			distance.x = 2.8f;
			distance.y = 2.8f;
		}
		
		//Setting up the borders
		bool isRenderer = false, isSpriteRenderer = false;
		float height = 0, width = 0;
		
		Camera mainCam = Camera.main;
		GameObject background = GameObject.Find("Background");
		
		if (background && mainCam)
		{
			//getting size from renderer (if its a 3D Scene, and the localScale is normal, then we can simply use localScale * 10)
			Renderer rend = background.GetComponent<Renderer>();
			if (rend)
			{
				isRenderer = true;
				// This tests the background's scale. A Renderer size (plane scale times 10) is
				// used only when that scale is outside 0.9 to 1.1; otherwise the SpriteRenderer,
				// then the BoxCollider, is tried.
				if (background.transform.localScale.x < 0.9f || background.transform.localScale.x > 1.1f)
				{
					height = background.transform.localScale.z * 10;
					width = background.transform.localScale.x * 10;
				}
				else {
					isRenderer = false;
				}
			}
			
			if (!isRenderer)
			{
				isSpriteRenderer = true;
				SpriteRenderer sr = background.GetComponent<SpriteRenderer>();
				if (sr)
				{
					height = sr.bounds.size.y;
					width = sr.bounds.size.x;
				}
				else {
					isSpriteRenderer = false;
				}
			}
			
			//or getting size from a collider
			if (!isRenderer && !isSpriteRenderer)
			{
				BoxCollider boxCollider = background.GetComponent<BoxCollider>();
				if (boxCollider)
				{
					height = boxCollider.bounds.size.y;
					width = boxCollider.bounds.size.x;
				}
			}
			
			// Negative scales would give negative sizes and swap the borders.
			height = System.Math.Abs(height);
			width = System.Math.Abs(width);
			Vector3 positionOfBackground = background.transform.position;
			
			leftBorder = positionOfBackground.x - (width / 2);
			rightBorder = positionOfBackground.x + (width / 2);
			upperBorder = positionOfBackground.y + (height / 2);
			lowerBorder = positionOfBackground.y - (height / 2);
			
			
			//doing magic around DistanceBetweenRBAndFocusPoint Calculation
			Vector3 mainCamPosition = mainCam.transform.position;
			
			// View height per unit of depth for a perspective camera. Example: a 60 degree field
			// of view gives 2·tan 30° ≈ 1.155.
			float cameraHeightAt = (float)(2.0f * System.Math.Tan(mainCam.fieldOfView * Mathf.Deg2Rad / 2.0f)); //this is necessary because we dont use orthographic mode
			// Visible height at depth 22 minus camera Z. Example: camera at z = -10 gives 32 ·
			// 1.155 ≈ 36.95.
			float objectPlane = ((18f + 4f) - mainCamPosition.z) * cameraHeightAt;
			
			float screenHeight = Screen.height;
			float screenWidth = Screen.width;
			
			double ratio = screenWidth / screenHeight;	//do some calculation of the ratio of the screen
			// Portrait screens are inverted so ratio is always 1 or more.
			if (ratio < 1) ratio = 1 / ratio;
			ratio = System.Math.Abs(ratio);
			
			if (ratio > 1.8) ratio = 16.0/9.0;	//now the window is not bigger than 16:9 because we always want to have a square object plane
											//but just keep in mind, that this kind of solution will set up black bars above and below
											//the screen which is ofc not what we want to have. We should instead make our view bigger in this case
											//so we wont have to use it
			
			float objectPlaneX = (float)(objectPlane * ratio);
			// Y is derived from X assuming 16:9, not the real screen height. Example: 36.95 · 16/9
			// ≈ 65.7 wide, 36.95 high.
			float objectPlaneY = objectPlaneX / (16.0f/9.0f);//if the screen resolution changes at the end of the track, 
																		//squareObjectPlane needs to change !!!	
			allowedXDistanceFromBorder = objectPlaneX / 2f;	//distance between playAreaPoint & RB
			allowedYDistanceFromBorder = objectPlaneY / 2f;
			
			// If the background is narrower than the view, leftMostPoint ends up right of
			// rightMostPoint.
			leftMostPoint = leftBorder + allowedXDistanceFromBorder;
			rightMostPoint = rightBorder - allowedXDistanceFromBorder;
			highestPoint = upperBorder - allowedYDistanceFromBorder;
			lowestPoint = lowerBorder + allowedYDistanceFromBorder;
		}
	}
	
	/// <summary>
	/// This function moves the RB in a specific position.
	/// </summary>
	/// <param name="pos">This is the position to move to. The Rigidbodies distance to Nelly will still remain, so it's never going to be exactly on the position.</param>
	/// <param name="goToNellyAfterwards">A magic value. Ignore this value as it handles the behaviour of when the RB should go to Nelly after the moving process finishes and is still set to true. Use BeamRBToPosition otherwise.</param>
	public void MoveRBToPosition(Vector3 pos, bool goToNellyAfterwards = false) //Vector2 or Vector3
	{
		moveTo = pos;
		send = true;
		goToNelly = goToNellyAfterwards;
	}
	
	/// <summary>
	/// Only moveTo.x is used; Y keeps following Nelly while this runs in follow mode.
	/// </summary>
	public void MoveRBToHorizontalPosition(Vector3 pos, bool goToNellyAfterwards = false)	//moverbtoposition, but will only move on the x axis
	{
		moveTo = pos;
		sendHoriz = true;
		goToNelly = goToNellyAfterwards;
	}
	
	/// <summary>
	/// This function positions the RB in a specific position with no delay.
	/// </summary>
	/// <param name="pos">This is the position to move to. The Rigidbodies distance to Nelly will still remain, so it's never going to be exactly on the position.</param>
	/// <param name="goToNellyAfterwards">A magic value. This handles the behaviour of when the RB should go to Nelly after the movement process finishes and this value is still set to true. Use MoveRBToPosition otherwise.</param>
	public void BeamRBToPosition(Vector3 pos, bool goToNellyAfterwards = false)
	{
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
	
	public void DisableHorizontalMovementAfterMovement()
	{
		disableHorizontalAfterSend = true;
	}
	
	public void DisableVerticalMovementAfterMovement()
	{
		disableVerticalAfterSend = true;
	}
	
	/// <summary>
	/// This function enables horizontal movement.
	/// </summary>
	public void EnableHorizontalMovement()
	{
		// Unlike the 3D class, enabling also cancels a pending "after movement" lock.
		disableHorizontal = false;
		disableHorizontalAfterSend = false;
	}
	
	/// <summary>
	/// This function enables vertical movement.
	/// </summary>
	public void EnableVerticalMovement()
	{
		disableVertical = false;
		disableVerticalAfterSend = false;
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
			float distanceToGoY = 0;
			float distanceToGoX = 0;
			
			//Vertical/Up&Down
			if (!disableVertical)
			{
				distanceToGoY = moveTo.y - rb2D.position.y;
				distanceToGoY = Mathf.Clamp(distanceToGoY, -maximumSpeed.y, maximumSpeed.y);
			}
			
			//Horizontal/Left&Right
			if (!disableHorizontal)
			{
				distanceToGoX = moveTo.x - rb2D.position.x;
				distanceToGoX = Mathf.Clamp(distanceToGoX, -maximumSpeed.x, maximumSpeed.x);
			}
			
			toGoFor.x = distanceToGoX;
			toGoFor.y = distanceToGoY;
			
			rb2D.AddForce(toGoFor);
			
			// A disabled axis counts as arrived; otherwise it must be within 0.05. No dead zone
			// applies here, unlike follow mode.
			if (disableHorizontal || System.Math.Abs(distanceToGoX) < 0.05f)
			{
				if (disableVertical || System.Math.Abs(distanceToGoY) < 0.05f)
				{
					send = false;
					if (!goToNelly) waitForNellyMovement = true;
					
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
		}
		else if (nellyTransform)	//Normalmodus. Der RB folgt Nelly
		{
			
			// With onlyUseNellysXValue, useYValueWhileFollowing is taken as a fixed height unless
			// it is about zero, in which case the current height is held.
			float yValue = 0;

			if (onlyUseNellysXValue)
			{
				if (System.Math.Abs(0 - useYValueWhileFollowing) > 0.01f)
				{
					yValue = useYValueWhileFollowing;
				}
				else
				{
					yValue = rb2D.position.y;
				}
			}
			else
			{
				// Target sits 4.5 times Nelly's Y scale above it, higher than the 3D class's 3.5.
				yValue = nellyTransform.position.y + nellyTransform.localScale.y * 4.5f;
			}
			
			Vector2 nellyPos = new Vector2(nellyTransform.position.x, yValue);
			if (waitForNellyMovement)
			{
				if (Vector2.Distance(nellyPos, lastNellyPos) < 0.5f) return;
				waitForNellyMovement = false;
			}
			
			lastNellyPos = nellyPos;
			
			//the real magic happens here
			Vector2 rbPos = rb2D.position;
			
			float toGoForY = 0;
			float toGoForX = 0;
			
			Vector2 rbVel = rb2D.velocity;
			// Z is not part of a 2D body, so only X and Y decide "at rest".
			bool rbNotMoving = System.Math.Abs(rbVel.x) <= 0.1f && System.Math.Abs(rbVel.y) <= 0.1f;
			
			//Calculate the High and Low (or changes to them)
			if (disableVertical)
			{
				toGoForY = 0;
			}
			else
			{
				toGoForY = nellyPos.y - rbPos.y;
			}
			
			if (disableHorizontal)
			{
				toGoForX = 0;
			}
			else if (sendHoriz)
			{
				float distanceToGoX = moveTo.x - rbPos.x;
				toGoForX = distanceToGoX;
				// Overwrites the vertical value above, so Y follows Nelly here even when
				// disableVertical is set.
				toGoForY = nellyPos.y - rbPos.y;
				
				// The horizontal move also ends when the body is at rest within 1.5, since the
				// dead zone below could stall it short of the point.
				if (System.Math.Abs(distanceToGoX) < 0.1f || (rbNotMoving && System.Math.Abs(distanceToGoX) < 1.5f))
				{
					sendHoriz = false;
					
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
			else
			{
				toGoForX = nellyPos.x - rbPos.x;
			}
			
			
			//Calculate the Distance to not move @all
			if (rbNotMoving)
			{
				// Dead zone: while at rest, offsets under distance are ignored so small player
				// moves don't nudge the camera.
				if (toGoForX < distance.x && toGoForX > -distance.x) toGoForX = 0;
				if (toGoForY < distance.y && toGoForY > -distance.y) toGoForY = 0;
			}
			
			
			//Do some clamping to not have to high speed (probably too old)
			toGoForX = Mathf.Clamp(toGoForX, -maximumSpeed.x, maximumSpeed.x);
			toGoForY = Mathf.Clamp(toGoForY, -maximumSpeed.y, maximumSpeed.y);
			
			
			//Here are our new magical checks for staying within RB's playarea
			if (System.Math.Abs(leftMostPoint) > 0.01f)
			{
				float helpingValueToMoveIn = 0;
				float clampToObjectPlaneOfAccessX = 0;
				
				float absoluteToGoForXValue = System.Math.Abs(toGoForX);
				if (absoluteToGoForXValue > 0.01f)
				{
					// Near the edge the target becomes the border point, but only if that step is
					// shorter than the current one, so it never speeds the body up. Example: step
					// 2.5, border 1.0 away gives 1.0.
					if (nellyPos.x > rightMostPoint)
					{
						clampToObjectPlaneOfAccessX = rightMostPoint - rbPos.x;
					}
					else if (nellyPos.x < leftMostPoint)
					{
						clampToObjectPlaneOfAccessX = leftMostPoint - rbPos.x;
					}
					
					float toClampX = System.Math.Abs(clampToObjectPlaneOfAccessX);
					if (toClampX > 0.01f && toClampX < absoluteToGoForXValue)
					{
						toGoForX = clampToObjectPlaneOfAccessX;
					}
				}
				
				// This variable is reused for the Y step.
				absoluteToGoForXValue = System.Math.Abs(toGoForY);
				if (absoluteToGoForXValue > 0.01f)
				{
					if (nellyPos.y > highestPoint)
					{
						helpingValueToMoveIn = highestPoint - rbPos.y;
					}
					else if (nellyPos.y < lowestPoint)
					{
						helpingValueToMoveIn = lowestPoint - rbPos.y;
					}
					
					float toClampHelping = System.Math.Abs(helpingValueToMoveIn);
					if (toClampHelping > 0.01f && toClampHelping < absoluteToGoForXValue)
					{
						toGoForY = helpingValueToMoveIn;
					}
				}
			}
			
			toGoFor.x = toGoForX;
			toGoFor.y = toGoForY;
			
			rb2D.AddForce(toGoFor);
		}
		else
		{
			// Retries each step until an object named "Nelly" exists; no force is applied
			// meanwhile.
			GameObject nelly = GameObject.Find("Nelly");
			if (nelly)
			{
				nellyTransform = nelly.GetComponent<Transform>();
			}
		}
	}
}
