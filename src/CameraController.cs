/*
 * Keeps a camera framed over the background object this component sits on, never letting the view
 * leave the background's bounds. Awake measures the screen to fix an aspect ratio and picks the
 * projection and field of view. It also reads a controller mode (0–5) and comfort-zone percentages
 * from a BackgroundClassInteractive on the same object. In modes 0–2 the central MoveCamera
 * overload decides whether a target leaves a comfort zone around the last position, clamps it, and
 * either hands it to a MoveObject at once (0, 1) or queues it for Update to release step by step
 * (2). Modes 4 and 5 forward targets to an object named CameraRB or CameraRB3D, and LateUpdate
 * copies that body's position onto the camera. previousCameraPos, with Vector3zero meaning
 * "unset", is the shared reference position for all paths.
 */
using UnityEngine;
using System.Collections;

#region USING_DIRECTIVES
using System;
using System.Collections.Generic;

#endregion

/// <summary>
/// For controlling the camera
/// </summary> 
public class CameraController : MonoBehaviour
{
	#region PRIVATE_MEMBER_VARIABLES
	/// <summary>
	/// 9F forces float division, so this is 1.777…, not the integer 1. It is used to turn a view
	/// width back into a view height.
	/// </summary>
	private const float idealRatio = 16 / 9F;
	/// <summary>
	/// Doubles as the "no value" marker throughout, so a real position exactly at the origin is
	/// treated as unset and ignored.
	/// </summary>
	private static readonly Vector3 Vector3zero = new Vector3(0F, 0F, 0F);
	/// <summary>
	/// MoveCamera adds 21 to z below 15 when forwarding to a rigid body, and LateUpdate subtracts
	/// this offset again, so the body sits 21 units ahead of the camera in z.
	/// </summary>
	private static readonly Vector3 theRBDistance = new Vector3(0F, 0F, 21F);
	
	/// <summary>
	/// Resolved lazily through GetCamerasMoveObject; most methods re-resolve it when it is null.
	/// </summary>
	private MoveObject mainCameraMO;
	/// <summary>
	/// Holds the absolute values of the FunAnimator repeat vector; its y shrinks the vertical limit
	/// while funAnimActive is set.
	/// </summary>
	private Vector3 changeVector = Vector3zero;
	/// <summary>
	/// Last position the camera was sent to. Vector3zero means unknown, and the next MoveCamera
	/// then seeds it from the MoveObject's current position.
	/// </summary>
	private Vector3 previousCameraPos = Vector3zero;
	/// <summary>
	/// Both sizes are recomputed whenever either is below 0.01, so a background that could not be
	/// measured is retried on later calls.
	/// </summary>
	private float heightBGInWorldCoordinates;
	private float widthBGInWorldCoordinates;
	private float ScreenHeight, ScreenWidth;
	/// <summary>
	/// Always long side over short side (at least 1); Awake may cap it to 16/9 after choosing the
	/// projection.
	/// </summary>
	private double aspectRatio;
	private bool fullScreen;
	private bool funAnimActive;
	
	private PersistentScript theAppInfos;
	/// <summary>
	/// Latest clamped target from the manual paths; in mode 1, Update later glides toward it once
	/// the current chain has finished.
	/// </summary>
	private Vector3 lastNellyCoordsGiven = Vector3zero;
	
	private bool finalStepInChain;
	/// <summary>
	/// True while a sequence of moves is in progress. Call sites end it through the isEndOfMovement
	/// flag, StopMovement or a too-short step.
	/// </summary>
	private bool chainActive;
	public bool DisableHorizontalMovement;
	public bool DisableVerticalMovement;
	/// <summary>
	/// One-shot flag: set by MoveCameraManually, and read and cleared by WasMoved.
	/// </summary>
	private bool justMoved;
	/// <summary>
	/// -1 selects the built-in comfort-zone sizes; any other value is a percentage of the view
	/// size.
	/// </summary>
	private int comfortZoneXInPercent = -1;
	private int comfortZoneYInPercent = -1;
	
	/// <summary>
	/// Set by goToPosition moves and cleared by Unblock through Invoke after the move time. While
	/// it is set, every moving method in modes 0–2 and the manual methods return at once.
	/// </summary>
	private bool blockedByCommand;
	private float movingTimer;
	/// <summary>
	/// Mode 2 countdown until Update releases the next queued step.
	/// </summary>
	private float movingTimerFor2;
	/// <summary>
	/// Parallel queues: mode 2 always enqueues one time for each vector, and Update dequeues them
	/// as a pair.
	/// </summary>
	private Queue<float> times = new Queue<float>();
	private Queue<Vector3> vecs = new Queue<Vector3>();
	
	private bool straight;
	
	/// <summary>
	/// Values above 5 become 0 in Awake; 4 and 5 switch to the rigid-body paths.
	/// </summary>
	private int cameraControllerNo;
	
	private BackgroundClassInteractive bgCI;
	
	private int chainCounter;
	
	private float oneSecWithoutMovement = 1F;
	/// <summary>
	/// Collects the time of calls in modes other than 0–2 and adds it to the next mode-2 step.
	/// </summary>
	private float skippedTime;
	
	private float prolongationOfCameraMovement;
	
	private bool followNelly;
	private Vector3 theTargetPos;
	
	//RIGIDBODY
	private float _t = 0f;
	private GameObject theRigidBody;
	/// <summary>
	/// The transform that actually moves; GetCamerasMoveObject assigns it, and the ForFour/ForFive
	/// paths write to it directly.
	/// </summary>
	private Transform CameraTransform;
	private Transform theRBTransform;
	private Transform theBGTransform;
	/// <summary>
	/// Caches 2·tan(fov/2) for lastFOV, so the tangent is recomputed only when the field of view
	/// changes by 0.001 or more.
	/// </summary>
	private float lastBase = 0F;
	private RBScript theRBS;
	private RB3DScript theRB3DS;
	private bool rbController;
	private bool rb3DController;
	
	private float lastFOV = 0F;
	
	private Camera theCamera;
	#endregion

	/// <summary>
	/// Detects whether the camera is at the left (-1) or right (1) edge of the background, 0 otherwise.
	/// </summary> 
	#region PUBLIC_METHODS
	public int IsEdge()
	{
		// Uses the reference position if one is known, otherwise the MoveObject's live position.
		if (mainCameraMO == null)
			mainCameraMO = GetCamerasMoveObject ();
		if (mainCameraMO != null) {
			Vector3 lastCameraPos;
			if (previousCameraPos != Vector3zero)
				lastCameraPos = previousCameraPos;
			else
				lastCameraPos = mainCameraMO.GetPosition ();

            // Visible height at distance d is d·2·tan(fov/2). For example, fov 60 gives 1.1547,
            // and at distance 20 the height is 23.09 and the width at 16:9 is 41.05.
            float curFoV = theCamera.fieldOfView;
            float tmp;
            if (Math.Abs(curFoV - lastFOV) < 0.001F) {
                tmp = lastBase;
			} else {
				tmp = (float)(2*Math.Tan (theCamera.fieldOfView * Mathf.Deg2Rad / 2));
				lastBase = tmp;
				lastFOV = curFoV;
			}
            // Falls back to this component's own transform as the background.
            if (theBGTransform == null)
			{
                theBGTransform = transform;
			}
            float heightOnCameraPosZ = (theBGTransform.position.z - lastCameraPos.z) * tmp;
			float widthOnCameraPosZ = (float)(heightOnCameraPosZ * aspectRatio);
			
			if (heightBGInWorldCoordinates < 0.01f || widthBGInWorldCoordinates < 0.01f)
				DetermineHeightAndWidthBGInWorldCoordinates();
			
			// Largest |x| the camera centre can reach while the view still fits. Example:
			// background 60 wide and view 41.05 wide gives 9.47.
			float tmpBG = widthBGInWorldCoordinates / 2 - widthOnCameraPosZ / 2;

			// Being within 0.5 of that limit counts as an edge, and the sign of x picks the side;
			// this means a background no wider than the view can report an edge near x = 0.
			if (Math.Abs(Math.Abs (lastCameraPos.x) - tmpBG ) <= 0.5 )
			{
				if (lastCameraPos.x < 0)
					return -1;
				else
					return 1;
			}				    
		}
		return 0;
	}
	
	/// <summary>
	/// Thin wrappers that compare IsEdge's side code.
	/// </summary>
	public bool IsRightEdge()
	{
		if (IsEdge () == 1)
			return true;
		return false;
	}
	
	public bool IsLeftEdge()
	{
		if (IsEdge () == -1)
			return true;
		return false;
	}
	
	/// <summary>
	/// Lets the camera move to a position, with additional values
	/// </summary> 
	/// <param name="toMoveTo">the position to move to</param> 
	public void MoveCamera(Vector3 toMoveTo)
	{
		// Overloads without a field of view read it from Camera.main and silently do nothing when
		// there is no main camera. Overloads without a time default to 2.3 seconds.
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;

		MoveCamera (0F, 0F, toMoveTo, 2.3F, theCamera.fieldOfView, false);
	}
	
	public void MoveCamera(Vector3 toMoveTo, bool goToPosition)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;
		
		MoveCamera (0F, 0F, toMoveTo, 2.3F, theCamera.fieldOfView, goToPosition);
	}
	
	public void MoveCamera(Vector3 toMoveTo, float time)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;
		MoveCamera (0F, 0F, toMoveTo, time, theCamera.fieldOfView, false);
	}
	
	public void MoveCamera(Vector3 toMoveTo, float time, bool goToPosition)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;
		MoveCamera (0F, 0F, toMoveTo, time, theCamera.fieldOfView, goToPosition);
	}
	
	public void MoveCamera(Vector3 toMoveTo, float time, bool goToPosition, float desiredSpeed)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;
		MoveCamera (0F, 0F, toMoveTo, time, theCamera.fieldOfView, goToPosition, false, desiredSpeed);
	}
	
	public void MoveCamera(Vector3 toMoveTo, float time, bool goToPosition, bool isEndOfMovement)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;
		
		MoveCamera (0F, 0F, toMoveTo, time, theCamera.fieldOfView, goToPosition, isEndOfMovement);
	}
	
	public void MoveCamera(Vector3 toMoveTo, float time, bool goToPosition, bool isEndOfMovement, float desiredSpeed)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;
		
		MoveCamera (0F, 0F, toMoveTo, time, theCamera.fieldOfView, goToPosition, isEndOfMovement, desiredSpeed);
	}

	/// <summary>
	/// Overloads given a field of view skip the camera lookup; the full overload resolves the
	/// camera itself.
	/// </summary>
	public void MoveCamera(Vector3 toMoveTo, float time, float desiredFieldOfView)
	{
		MoveCamera(0F, 0F, toMoveTo, time, desiredFieldOfView, false);
	}

	public void MoveCamera(Vector3 toMoveTo, float time, float desiredFieldOfView, bool goToPosition)
	{
		MoveCamera(0F, 0F, toMoveTo, time, desiredFieldOfView, goToPosition);
	}

	public void MoveCamera(Vector3 toMoveTo, float time, float desiredFieldOfView, bool goToPosition, bool isEndOfMovement)
	{
		MoveCamera(0F, 0F, toMoveTo, time, desiredFieldOfView, goToPosition, isEndOfMovement);
	}
	
	/// <summary>
	/// Touch overloads pass Vector3zero as the target, which makes the full overload nudge the
	/// camera based on where the touch lies on the screen.
	/// </summary>
	public void MoveCamera(float xPosOfTouch, float yPosOfTouch)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;

		MoveCamera (xPosOfTouch, yPosOfTouch, Vector3zero, 2.3F, theCamera.fieldOfView, false);
	}

	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, float time)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;

		MoveCamera (xPosOfTouch, yPosOfTouch, Vector3zero, time, theCamera.fieldOfView, false);
	}
	
	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, float time, bool goToPosition)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;

		MoveCamera (xPosOfTouch, yPosOfTouch, Vector3zero, time, theCamera.fieldOfView, goToPosition);
	}

	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, float time, float desiredFieldOfView)
	{
		MoveCamera(xPosOfTouch, yPosOfTouch, Vector3zero, time, desiredFieldOfView, false);
	}
	
	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;

		MoveCamera (xPosOfTouch, yPosOfTouch, toMoveTo, 2.3F, theCamera.fieldOfView, false);
	}

	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo, bool goToPosition)
	{
		if (theCamera == null)
			theCamera = Camera.main;
		if (theCamera == null)
			return;

		MoveCamera (xPosOfTouch, yPosOfTouch, toMoveTo, 2.3F, theCamera.fieldOfView, goToPosition);
	}

	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo, float desiredFieldOfView)
	{
		MoveCamera(xPosOfTouch, yPosOfTouch, toMoveTo, 2.3F, desiredFieldOfView, false);
	}

	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo, float desiredFieldOfView, bool goToPosition)
	{
		MoveCamera(xPosOfTouch, yPosOfTouch, toMoveTo, 2.3F, desiredFieldOfView, goToPosition);
	}

	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo, float time, float desiredFieldOfView, bool goToPosition)
	{
		MoveCamera(xPosOfTouch, yPosOfTouch, toMoveTo, time, desiredFieldOfView, goToPosition, false);
	}
	
	/// <summary>
	/// A desiredSpeed of 0 means "time only"; the full overload ignores speeds within 0.01 of zero.
	/// </summary>
	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo, float time, float desiredFieldOfView, bool goToPosition, bool isEndOfMovement)
	{
		MoveCamera(xPosOfTouch, yPosOfTouch, toMoveTo, time, desiredFieldOfView, goToPosition, isEndOfMovement, 0F);
	}
	
	public bool WasMoved()
	{
		// Reading clears the flag, so only the first caller after a move sees true.
		bool toReturn = justMoved;
		justMoved  = false;
		return toReturn;
	}
	
	/// <summary>
	/// Sets the comfortzone with the X and Y given
	/// </summary> 
	public void SetComfortZone(float x, float y)
	{
	}

	/// <summary>
	/// Sets the comforttimer
	/// </summary> 
	public void SetComfortTimer(float timer)
	{
	}
	
	private void DoNotFollowNellyAnyMore()
	{
		// Called for goToPosition moves so the background stops steering the camera toward its
		// target.
		if (bgCI == null)
			bgCI = gameObject.GetComponent<BackgroundClassInteractive>();
		if (bgCI)
			bgCI.followNellyWithCamera = false;
	}
	
	public void DisableTheVerticalMovement (bool val)
	{
		// The flag governs modes 0–2 directly; in modes 4 and 5 it is also forwarded to the
		// rigid-body script, which is found by name on first use and then cached.
		DisableVerticalMovement = val;
		
		if (rbController)
		{
			if (!theRigidBody)
				theRigidBody = GameObject.Find("CameraRB");
			if (theRigidBody)
			{
				if (!theRBS)
					theRBS=theRigidBody.GetComponent<RBScript> ();
				if (theRBS)
				{
					if (val)
					{
						theRBS.DisableVerticalMovement ();
					}
					else
					{
						theRBS.EnableVerticalMovement ();
					}
				}
			}						
		}
		else if (rb3DController)
		{
			if (!theRigidBody)
				theRigidBody = GameObject.Find("CameraRB3D");
			if (theRigidBody)
			{
				if (!theRB3DS)
					theRB3DS=theRigidBody.GetComponent<RB3DScript> ();
				if (theRB3DS)
				{
					if (val)
					{
						theRB3DS.DisableVerticalMovement ();
					}
					else
					{
						theRB3DS.EnableVerticalMovement ();
					}
				}
			}
		}
	}
	
	public void DisableTheHorizontalMovement (bool val)
	{
		// Mirrors DisableTheVerticalMovement for the x axis.
		DisableHorizontalMovement = val;
		
		if (rbController)
		{
			if (!theRigidBody)
				theRigidBody = GameObject.Find("CameraRB");
			if (theRigidBody)
			{
				if (!theRBS)
					theRBS=theRigidBody.GetComponent<RBScript> ();
				if (theRBS)
				{
					if (val)
					{
						theRBS.DisableHorizontalMovement ();
					}
					else
					{
						theRBS.EnableHorizontalMovement ();
					}
				}
			}						
		}
		else if (rb3DController)
		{
			if (!theRigidBody)
				theRigidBody = GameObject.Find("CameraRB3D");
			if (theRigidBody)
			{
				if (!theRB3DS)
					theRB3DS=theRigidBody.GetComponent<RB3DScript> ();
				if (theRB3DS)
				{
					if (val)
					{
						theRB3DS.DisableHorizontalMovement ();
					}
					else
					{
						theRB3DS.EnableHorizontalMovement ();
					}
				}
			}
		}
	}
	
	#endregion
	
	/// <summary>
	/// only used for FIXED camera with Position-RigidBody as target
	/// </summary> 
	private void LateUpdate()
	{
		// In modes 4 and 5 the camera is placed each frame at the body's position minus the z
		// offset, after all Update calls have run. The body's transform is searched for by name
		// until it is found.
		if (rbController)
		{
			if (!theRBTransform)
			{
				theRigidBody = GameObject.Find("CameraRB");
				if (theRigidBody)
				{
					theRBTransform = theRigidBody.GetComponent<Transform>();
				}
			}
			if (theRBTransform)
			{
				MoveCameraManuallyForFour (theRBTransform.position-theRBDistance);
			}	
		}
		else if (rb3DController)
		{
			if (!theRBTransform)
			{
				theRigidBody = GameObject.Find("CameraRB3D");
				if (theRigidBody)
				{
					theRBTransform = theRigidBody.GetComponent<Transform>();
				}
			}
			if (theRBTransform)
			{
				MoveCameraManuallyForFive (theRBTransform.position-theRBDistance);
			}
		}
	}
	
	void Update()
	{
		// Only the MoveObject modes use Update; modes 4 and 5 rely on LateUpdate instead.
		if (!rbController && !rb3DController)
		{
			if (cameraControllerNo == 2)
			{
				// Mode 2 releases one queued step whenever its countdown falls to 0.01 or below,
				// and that step's duration becomes the next countdown.
				if (movingTimerFor2 > 0.01F)
					movingTimerFor2 -= Time.deltaTime;
				else
				{
					if (times.Count > 0 && vecs.Count > 0)
				    {
						float timer = times.Dequeue();
						movingTimerFor2 = timer;
						
						Vector3 nextVec = vecs.Dequeue();
						if (DisableHorizontalMovement)
						{
							// Locked axes take the MoveObject's current coordinate so that the
							// step moves only along free axes.
							nextVec.x = mainCameraMO.GetPosition().x;
						}
						if (DisableVerticalMovement)
						{
							nextVec.y = mainCameraMO.GetPosition().y;
						}
						// When both axes are locked, the dequeued step is discarded without
						// moving.
						if (!DisableHorizontalMovement || !DisableVerticalMovement)
						{
							mainCameraMO.straight = straight;
							mainCameraMO.SetTargetPosition(nextVec, timer);
							mainCameraMO.Unsuspend();
						}
				    }
				}
			}
			else if (cameraControllerNo == 1)
			{
				// Mode 1 waits for the running move to finish. It then glides to the pending
				// manual target, with a duration of distance/1.7 (a distance of 3.4 takes 2
				// seconds).
				if (chainActive && movingTimer > 0.01F)
					movingTimer -= Time.deltaTime;
				else
				{
					chainActive = false;
					if (lastNellyCoordsGiven != Vector3zero && previousCameraPos != Vector3zero && previousCameraPos != lastNellyCoordsGiven)
					{
						float communitiesDieseVuet = Vector2.Distance(new Vector2(lastNellyCoordsGiven.x, lastNellyCoordsGiven.y), new Vector2(previousCameraPos.x, previousCameraPos.y)) / 1.7F;
						Vector3 toMoveToPosition = lastNellyCoordsGiven;
						if (DisableHorizontalMovement)
						{
							toMoveToPosition.x = previousCameraPos.x;
						}
						if (DisableVerticalMovement)
						{
							toMoveToPosition.y = previousCameraPos.y;
						}
						
						if (!DisableHorizontalMovement || !DisableVerticalMovement)
						{
							mainCameraMO.Suspend ();
							mainCameraMO.SetTargetPosition (toMoveToPosition, communitiesDieseVuet);
							mainCameraMO.Unsuspend ();
							
							// The pending target is consumed, so this follow-up runs once per new
							// manual target.
							previousCameraPos = lastNellyCoordsGiven;
							lastNellyCoordsGiven = Vector3zero;
							movingTimer = 1000F;
						}
					}
				}
				
				if (oneSecWithoutMovement > 0)
				{
					oneSecWithoutMovement -= Time.deltaTime;
				}
			}
		}
	}
	
	/// <summary>
	/// Lets the camera move to a position, with additional values
	/// </summary> 
	/// <param name="toMoveTo">the position to move to</param> 
	/// <param name="NellySize">the size of nelly, to know if Nelly is partially outside the visible screenarea</param> 
	public void MoveCameraManually(Vector3 toMoveTo, float NellySize = 0F)
	{
		// Zero targets are ignored, and nothing runs while a goToPosition command is in progress.
		if (blockedByCommand)
			return;
		
		if (toMoveTo != Vector3zero && !blockedByCommand)
		{
			if (mainCameraMO == null)
				mainCameraMO = GetCamerasMoveObject();
			if (mainCameraMO != null)
			{
				Vector3 lastCameraPos;
				if (previousCameraPos != Vector3zero)
					lastCameraPos = previousCameraPos;
				else
					lastCameraPos = mainCameraMO.GetPosition ();
				
				if (theCamera == null)
					theCamera = Camera.main;
				if (theCamera == null)
					return;
				
				float lastFOV = theCamera.fieldOfView;
				
				// View height at the background's depth: this object's z minus the reference z,
				// times 2·tan(fov/2).
				float heightOnCameraPosZ = (gameObject.transform.position.z - lastCameraPos.z) * (float)Math.Tan (lastFOV * (Math.PI / 180.0) / 2.0) * 2F;
				// This width is normalised by 16:9, so at exactly 16:9 it equals the height; the
				// unscaled value is used for the x comfort zone.
				float widthOnCameraPosZ = (float)(heightOnCameraPosZ * (aspectRatio/(16 / 9D)));
				float widthOnCameraPosZForNelly = (float)(heightOnCameraPosZ * aspectRatio);
				
				float comfortZoneOnCamPosXForCamera = 0F;
				float comfortZoneOnCamPosYForCamera = 0F;
				
				// Comfort zone = view width · percent / 200. Example: width 41.05 at 10% gives
				// 2.05; the default 1.5/10 gives 6.16.
				if (comfortZoneXInPercent > -1)
				{
					comfortZoneOnCamPosXForCamera = (widthOnCameraPosZForNelly * (comfortZoneXInPercent / 20F)) / 10F;
				}
				else
					comfortZoneOnCamPosXForCamera = (widthOnCameraPosZForNelly * 1.5F) / 10F;

				if (comfortZoneYInPercent > -1)
				{
					comfortZoneOnCamPosYForCamera = (widthOnCameraPosZ * (comfortZoneYInPercent / 20F)) / 10F;
				}
				else
					comfortZoneOnCamPosYForCamera = (widthOnCameraPosZ * 1.1F) / 10F;
				
				// Each flag marks the target as outside the comfort zone on one side of the
				// reference position.
				bool minusXExceedsComfortZone = toMoveTo.x < lastCameraPos.x - comfortZoneOnCamPosXForCamera;
				bool plusXExceedsComfortZone = toMoveTo.x > lastCameraPos.x + comfortZoneOnCamPosXForCamera;
				
				bool minusYExceedsComfortZone = toMoveTo.y < lastCameraPos.y - comfortZoneOnCamPosYForCamera;
				bool plusYExceedsComfortZone = toMoveTo.y > lastCameraPos.y + comfortZoneOnCamPosYForCamera;
				
				bool isMinusEdgeX = false;
				bool isPlusEdgeX = false;
				
				bool isMinusEdgeY = false;
				bool isPlusEdgeY = false;
				
				
				#region THIS-STILL-NEEDED
				if (heightBGInWorldCoordinates < 0.01f || widthBGInWorldCoordinates < 0.01f)
					DetermineHeightAndWidthBGInWorldCoordinates();
				
				// Half the background minus half the view is how far the camera centre may move
				// from the background's origin on each axis.
				float camLimitX = (widthBGInWorldCoordinates / 2) - Math.Abs (widthOnCameraPosZ / 2);
				float camLimitY = (heightBGInWorldCoordinates / 2) - Math.Abs (heightOnCameraPosZ / 2);
				// While the fun animation runs, its vertical swing is subtracted so that the
				// animated view stays inside the background.
				if (funAnimActive && changeVector != Vector3zero)
					camLimitY = camLimitY - changeVector.y;

				// The edge flags test previousCameraPos, not lastCameraPos, so on the first call
				// (reference unset) they compare the origin.
				if (previousCameraPos.x >= camLimitX)
				{
					isPlusEdgeX = true;
				}
				else if (previousCameraPos.x <= -camLimitX)
				{
					isMinusEdgeX = true;
				}
				if (previousCameraPos.y >= camLimitY)
				{
					isPlusEdgeY = true;
				}
				else if (previousCameraPos.y <= -camLimitY)
				{
					isMinusEdgeY = true;
				}				
				#endregion THIS-STILL-NEEDED
				
				Vector3 finalCameraPosition = toMoveTo;
				
				// Setting chainActive here holds back Update's mode-1 follow-up until movingTimer
				// has run down.
				chainActive = true;
				justMoved = true;
				
				if (finalCameraPosition.x > camLimitX)
				{
					finalCameraPosition.x = camLimitX;
				}
				else if (finalCameraPosition.x < -camLimitX)
				{
					finalCameraPosition.x = -camLimitX;
				}
				if (finalCameraPosition.y > camLimitY)
				{
					finalCameraPosition.y = camLimitY;
				}
				else if (finalCameraPosition.y < -camLimitY)
				{
					finalCameraPosition.y = -camLimitY;
				}
				
				// Stored after clamping but before the axis locks, so the mode-1 follow-up still
				// honours the locks it re-applies itself.
				lastNellyCoordsGiven = finalCameraPosition;
				
				if (DisableHorizontalMovement)
				{
					finalCameraPosition.x = lastCameraPos.x;
				}
				if (DisableVerticalMovement)
				{
					finalCameraPosition.y = lastCameraPos.y;
				}
				
				// A move starts only when the target leaves the comfort zone on a free axis where
				// the camera is not already at that edge.
				if ((minusXExceedsComfortZone && !isMinusEdgeX && !DisableHorizontalMovement) || (plusXExceedsComfortZone && !isPlusEdgeX && !DisableHorizontalMovement) || (minusYExceedsComfortZone && !isMinusEdgeY && !DisableVerticalMovement) || (plusYExceedsComfortZone && !isPlusEdgeY && !DisableVerticalMovement))
				{
					justMoved = true;
					float movingDistance = 0F;
					// Duration is distance/1.7 seconds; moves shorter than about 0.17 units (0.1
					// s) are skipped.
					movingDistance = Vector2.Distance (new Vector2(finalCameraPosition.x, finalCameraPosition.y), new Vector2(lastCameraPos.x, lastCameraPos.y)) / 1.7F;
					
					if (movingDistance > 0.1F)
					{
						mainCameraMO.Suspend ();
						mainCameraMO.SetTargetPosition (finalCameraPosition, movingDistance);
						mainCameraMO.Unsuspend ();

						previousCameraPos = finalCameraPosition;
						// The mode-1 countdown uses the move's own duration, so the follow-up
						// waits until this glide ends.
						movingTimer = movingDistance;
						oneSecWithoutMovement = 1F;
					}
				}
			}
		}
	}
	
	//for RIGIDBODY
	public void MoveCameraManuallyForFour(Vector3 toMoveTo, float NellySize = 0F)
	{
		// Mode 4 path, driven from LateUpdate. It skips zero targets and targets equal to the
		// reference position, then clamps the target and places the camera transform directly with
		// no animation.
		if (blockedByCommand)
			return;
		
		if (toMoveTo != Vector3zero)
		{
			if (previousCameraPos == Vector3zero || toMoveTo != previousCameraPos)
			{
				if (mainCameraMO == null)
					mainCameraMO = GetCamerasMoveObject();
				if (mainCameraMO != null)
				{
					Vector3 lastCameraPos;
					if (previousCameraPos != Vector3zero)
						lastCameraPos = previousCameraPos;
					else
						lastCameraPos = mainCameraMO.GetPosition ();
					
					if (theCamera == null)
						theCamera = Camera.main;
					if (theCamera == null)
						return;
					
					float curFoV = theCamera.fieldOfView;
					
					float tmp;
					if (Math.Abs(curFoV - lastFOV) < 0.001F) {
						tmp = lastBase;
					} else {
						tmp = (float)(2*Math.Tan (theCamera.fieldOfView * Mathf.Deg2Rad / 2));
						lastBase = tmp;
                        lastFOV = curFoV;
					}
					
					
					if (theBGTransform == null)
					{
						theBGTransform = gameObject.GetComponent<Transform>();
					}
					
					
					// Distance is measured from the cached background transform to the reference
					// position.
					float heightOnCameraPosZ = (theBGTransform.position.z - lastCameraPos.z) * tmp;
					
					float widthOnCameraPosZForCamera = (float)(heightOnCameraPosZ * aspectRatio);
					// Height comes back from width through 16:9; because Awake caps aspectRatio at
					// 16/9, this never exceeds the raw height.
					float heightOnCameraPosZForCamera = widthOnCameraPosZForCamera / idealRatio;
					
					
					#region THIS-STILL-NEEDED
					if (heightBGInWorldCoordinates < 0.01f || widthBGInWorldCoordinates < 0.01f)
						DetermineHeightAndWidthBGInWorldCoordinates();
					
					float camLimitX = (widthBGInWorldCoordinates / 2) - (widthOnCameraPosZForCamera / 2);
					float camLimitY = (heightBGInWorldCoordinates / 2) - (heightOnCameraPosZForCamera / 2);
					if (funAnimActive && changeVector != Vector3zero)
						camLimitY = camLimitY - changeVector.y;
					#endregion THIS-STILL-NEEDED
					
					toMoveTo.x = Mathf.Clamp (toMoveTo.x, -camLimitX, camLimitX);
					toMoveTo.y = Mathf.Clamp (toMoveTo.y, -camLimitY, camLimitY);
					
					// Only lastNellyCoordsGiven is updated here; previousCameraPos keeps its
					// value.
					lastNellyCoordsGiven = toMoveTo;
					
					CameraTransform.position = toMoveTo;
				}
			}
		}
	}
	
	public void MoveCameraManuallyForFive(Vector3 toMoveTo, float NellySize = 0F)
	{
		// Same steps as MoveCameraManuallyForFour, used in mode 5. It reads theCamera without
		// looking up Camera.main first.
		if (blockedByCommand)
			return;

		if (toMoveTo != Vector3zero)
		{
			if (previousCameraPos == Vector3zero || toMoveTo != previousCameraPos)
			{
				if (mainCameraMO == null)
					mainCameraMO = GetCamerasMoveObject();
				if (mainCameraMO != null)
				{
					Vector3 lastCameraPos;
					if (previousCameraPos != Vector3zero)
						lastCameraPos = previousCameraPos;
					else
						lastCameraPos = mainCameraMO.GetPosition ();
					
					float curFoV = theCamera.fieldOfView;
					
					float tmp;
					if (Math.Abs(curFoV - lastFOV) < 0.001F) {
						tmp = lastBase;
					} else {
						tmp = (float)(2*Math.Tan (theCamera.fieldOfView * Mathf.Deg2Rad / 2));
						lastBase = tmp;
                        lastFOV = curFoV;
					}
					
					
					if (theBGTransform == null)
					{
						theBGTransform = gameObject.GetComponent<Transform>();
					}
					
					
					float heightOnCameraPosZ = (theBGTransform.position.z - lastCameraPos.z) * tmp;
					
					float widthOnCameraPosZForCamera = (float)(heightOnCameraPosZ * aspectRatio);
					float heightOnCameraPosZForCamera = widthOnCameraPosZForCamera / idealRatio;
					
					
					#region THIS-STILL-NEEDED
					if (heightBGInWorldCoordinates < 0.01f || widthBGInWorldCoordinates < 0.01f)
						DetermineHeightAndWidthBGInWorldCoordinates();
					
					float camLimitX = (widthBGInWorldCoordinates / 2) - (widthOnCameraPosZForCamera / 2);
					float camLimitY = (heightBGInWorldCoordinates / 2) - (heightOnCameraPosZForCamera / 2);
					if (funAnimActive && changeVector != Vector3zero)
						camLimitY = camLimitY - changeVector.y;
					#endregion THIS-STILL-NEEDED
					
					toMoveTo.x = Mathf.Clamp (toMoveTo.x, -camLimitX, camLimitX);
					toMoveTo.y = Mathf.Clamp (toMoveTo.y, -camLimitY, camLimitY);
					
					lastNellyCoordsGiven = toMoveTo;
					
					CameraTransform.position = toMoveTo;
				}
			}
		}
	}
	
	
	public void FollowCameraRigidbody()
	{
		// Feeds the CameraRB position (minus the z offset) through MoveCameraManually, so the
		// comfort zone, clamping and blocking all apply.
		if (!theRigidBody)
			theRigidBody = GameObject.Find("CameraRB");
		if (theRigidBody)
		{
			MoveCameraManually(theRigidBody.transform.position-theRBDistance);
		}
	}

	/// <summary>
	/// Determines the height and width bg in world coordinates.
	/// </summary>
	private void DetermineHeightAndWidthBGInWorldCoordinates()
	{
		bool isBgSet = false;
		bool spriteTest = false;
		// Sources are tried in order: the Renderer's local scale times 10 (z for height, x for
		// width), then SpriteRenderer bounds, then BoxCollider bounds. A SpriteRenderer is itself
		// a Renderer, so a sprite scaled outside 0.9–1.1 takes the scale branch.
		Renderer rndr = gameObject.GetComponent<Renderer>();
		if (rndr)
		{
			isBgSet = true;
			if ( (transform.localScale.x < 0.9f || transform.localScale.x > 1.1f) )
			{
				heightBGInWorldCoordinates = transform.localScale.z*10;
				widthBGInWorldCoordinates = transform.localScale.x*10;
			}
			else
				isBgSet = false;
		}
		
		// This is reached when there is no Renderer or its x scale is between 0.9 and 1.1.
		if (!isBgSet)
		{
			spriteTest = true;
			SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
			if (sr)
			{
				heightBGInWorldCoordinates = sr.bounds.size.y;
				widthBGInWorldCoordinates = sr.bounds.size.x;
			}
			else
				spriteTest = false;
		}
		// If none of the three components exists, the sizes keep their previous values (0 at
		// start), and callers retry on their next call.
		if (!isBgSet && !spriteTest)
		{
			BoxCollider bc = gameObject.GetComponent<BoxCollider>();
			if (bc)
			{
				heightBGInWorldCoordinates = bc.bounds.size.y;
				widthBGInWorldCoordinates = bc.bounds.size.x;
			}
		}
		// Negative scales from mirroring would otherwise give negative sizes and break the limit
		// arithmetic.
		heightBGInWorldCoordinates = Math.Abs(heightBGInWorldCoordinates);
		widthBGInWorldCoordinates = Math.Abs(widthBGInWorldCoordinates);
	}
	
	public Vector3 GetLastCameraPos()
	{
		return previousCameraPos;
	}
	
	public MoveObject GetCamerasMoveObject()
	{
		// Search order: an enabled MoveObject on the main camera's parent, then objects tagged
		// CameraContainer (the last one found wins), then the main camera itself. CameraTransform
		// follows whichever object is chosen; the final fallback may return null or a disabled
		// component.
		MoveObject mo = null;
		if (Camera.main.transform.parent != null)
		{
			GameObject atpo = Camera.main.transform.parent.gameObject;
			if (atpo != null)
			{
				mo = atpo.GetComponent<MoveObject>();
			}
			if (mo != null && mo.enabled)
			{
				CameraTransform = atpo.transform;
				return mo;
			}
		}
		
		GameObject[] theCameraConts = GameObject.FindGameObjectsWithTag("CameraContainer");
		foreach (GameObject atpoTest in theCameraConts)
		{
			if (atpoTest != null)
			{
				CameraTransform = atpoTest.transform;
				mo = atpoTest.GetComponent<MoveObject>();
			}
		}
		if (mo != null && mo.enabled)
		{
			return mo;
		}
		
		CameraTransform = Camera.main.transform;
		mo = Camera.main.GetComponent<MoveObject>();
		return mo;
	}
		
	
	/// <summary>
	/// Lets the camera move to a position, with additional values
	/// </summary> 
	/// <param name="xPosOfTouch">the x position of the touch</param> 
	/// <param name="yPosOfTouch">the y position of the touch</param> 
	/// <param name="toMoveTo">the position to move to</param> 
	/// <param name="time">the movement duration</param> 
	public void MoveCamera(float xPosOfTouch, float yPosOfTouch, Vector3 toMoveTo, float time, float desiredFieldOfView, bool goToPosition, bool isEndOfMovement, float desiredSpeed)
	{
		// Modes 0–3 animate through the MoveObject; modes 4 and 5 pass the target on to the
		// rigid-body script.
		if (!rbController && !rb3DController)
		{
			if (blockedByCommand)
				return;
			
			if (theCamera == null)
				theCamera = Camera.main;
			if (theCamera == null)
				return;

			float theFoV = theCamera.fieldOfView;
			bool FoVChanged = false;
			// A zero field of view, or any orthographic camera, keeps the current field of view,
			// so the size math below always uses a defined angle.
			if (Math.Abs(desiredFieldOfView) < 0.01 || theCamera.orthographic)
				desiredFieldOfView = theFoV;
			if (Math.Abs(desiredFieldOfView - theFoV) > 0.01)
				FoVChanged = true;

			if (mainCameraMO == null)
				mainCameraMO = GetCamerasMoveObject();
			
			Vector3 currentCameraPosition = mainCameraMO.GetPosition ();
			
			Vector3 finalCameraPosition = Vector3zero;
			
			Vector3 lastCameraPos;
			// The first call seeds the reference position from the MoveObject.
			if (previousCameraPos == Vector3zero)
			{
				if (mainCameraMO != null)
					lastCameraPos = currentCameraPosition;
				else
					lastCameraPos = theCamera.transform.position;
				
				previousCameraPos = lastCameraPos;
			}
			else
			{
				lastCameraPos = previousCameraPos;
			}
				
			
			// Without a target, a touch in the outer tenth of the width moves x by ±2, and one in
			// the outer fifth of the height moves y by ±1. Example: 1920×1080 gives offsets 192
			// and 216, so a touch at (100, 500) shifts x by −2. A touch at (0, 0) counts as no
			// touch.
			if (toMoveTo == Vector3zero)
			{
				float xOffset = ScreenWidth/10;
				float yOffset = ScreenHeight/5;
				
				if (Math.Abs(xPosOfTouch) > 0.01F || Math.Abs(yPosOfTouch) > 0.01F)
				{
					if (xPosOfTouch < xOffset || xPosOfTouch > 9*xOffset || yPosOfTouch < yOffset || yPosOfTouch > 4*yOffset)
					{
						finalCameraPosition = previousCameraPos;
						if (xPosOfTouch < xOffset)
						{
							finalCameraPosition += new Vector3 (-2F, 0F, 0F);
						}
						else if (xPosOfTouch > 9*xOffset)
						{
							finalCameraPosition += new Vector3 (2F, 0F, 0F);
						}
						if (yPosOfTouch < yOffset)
						{
							finalCameraPosition += new Vector3 (0F, -1F, 0F);
						}
						else if (yPosOfTouch > 4*yOffset)
						{
							finalCameraPosition += new Vector3 (0F, 1F, 0F);
						}
					}
				}
			}
			else
			{
				if (!goToPosition)
				{
					// Ordinary moves keep the reference depth; goToPosition moves use the target's
					// own z and stop the background following.
					finalCameraPosition = new Vector3(toMoveTo.x, toMoveTo.y, previousCameraPos.z);
				}
				else
				{
					finalCameraPosition = toMoveTo;
					DoNotFollowNellyAnyMore();
				}
			}
			if (finalCameraPosition != Vector3zero)
			{
				// This is the view width, not the height, measured from the camera transform's z
				// with the desired field of view. Example: distance 20 at 60° and 16:9 gives
				// 41.05, and dividing by 16:9 gives a height of 23.09.
				double tmpHeightOnCameraPosZ = ((double)gameObject.transform.position.z - (double)theCamera.transform.position.z) * Math.Tan (desiredFieldOfView * (Math.PI / 180.0) / 2.0) * 2.0 * aspectRatio;
				
				float heightOnCameraPosZForCamera = 0F;
				
				if (!FoVChanged)
					heightOnCameraPosZForCamera = (float)(tmpHeightOnCameraPosZ / idealRatio);
				else
					heightOnCameraPosZForCamera = (float)(tmpHeightOnCameraPosZ / idealRatio);
				
				float widthOnCameraPosZForCamera = 0F;
				
				if (!FoVChanged)
					widthOnCameraPosZForCamera = (float)(tmpHeightOnCameraPosZ);
				else
					widthOnCameraPosZForCamera = (float)(tmpHeightOnCameraPosZ);
				
				
				float comfortZoneOnCamPosXForCamera = 0F;
				float comfortZoneOnCamPosYForCamera = 0F;
				
				if (heightBGInWorldCoordinates < 0.01f || widthBGInWorldCoordinates < 0.01f)
					DetermineHeightAndWidthBGInWorldCoordinates();
				
				float camLimitX = (widthBGInWorldCoordinates / 2) - Math.Abs (widthOnCameraPosZForCamera / 2);
				float camLimitY = (heightBGInWorldCoordinates / 2) - Math.Abs (heightOnCameraPosZForCamera / 2);
				if (funAnimActive && changeVector != Vector3zero)
					camLimitY = camLimitY - changeVector.y;

				
				bool isMinusEdgeX = false;
				bool isPlusEdgeX = false;
				
				bool isMinusEdgeY = false;
				bool isPlusEdgeY = false;
				
				// A locked axis is marked as sitting at its plus edge, which blocks the plus-side
				// comfort trigger on that axis; the final position is locked again further down.
				if (previousCameraPos.x >= camLimitX || DisableHorizontalMovement)
				{
					isPlusEdgeX = true;
				}
				else if (previousCameraPos.x < -camLimitX || DisableHorizontalMovement)
				{
					isMinusEdgeX = true;
				}
				if (previousCameraPos.y >= camLimitY || DisableVerticalMovement)
				{
					isPlusEdgeY = true;
				}
				else if (previousCameraPos.y <= -camLimitY || DisableVerticalMovement)
				{
					isMinusEdgeY = true;
				}
				
				bool isNellyInTheMiddle = false;
				
				bool isTheEndOfMovementWithAnActiveChain = false;
				bool toldManThatIsTheEnd = false;
				// In mode 2, an end-of-movement call during a chain ends the chain. The zero
				// comfort zone below then lets this last step reach the target exactly.
				if (cameraControllerNo == 2)
				{
					if (isEndOfMovement && chainActive)
					{
						chainCounter = 0;
						chainActive = false;
						toldManThatIsTheEnd = true;
					}
					
					if (chainActive || isEndOfMovement && toldManThatIsTheEnd)
					{
						isTheEndOfMovementWithAnActiveChain = true;
					}
				}
				else if (cameraControllerNo == 0 || cameraControllerNo == 1)
				{
					// Modes 0 and 1 drop the comfort zone only for the closing call of an active
					// chain.
					if (chainActive && isEndOfMovement)
					{
						isTheEndOfMovementWithAnActiveChain = true;
					}
				}
				
				if (isTheEndOfMovementWithAnActiveChain)
				{
					comfortZoneOnCamPosXForCamera = 0F;
					comfortZoneOnCamPosYForCamera = 0F;
				}
				else
				{
					// Example: width 41.05 at 20% gives a zone of 4.1. The defaults are 15% of the
					// width and 11% of the height.
					if (comfortZoneXInPercent > -1)
					{
						comfortZoneOnCamPosXForCamera = (float)(widthOnCameraPosZForCamera * (comfortZoneXInPercent / 20F)) / 10F;
					}
					else
						comfortZoneOnCamPosXForCamera = (widthOnCameraPosZForCamera * 1.5F) / 10F;
					
					if (comfortZoneYInPercent > -1)
					{
						comfortZoneOnCamPosYForCamera = (float)(heightOnCameraPosZForCamera * (comfortZoneYInPercent / 20F)) / 10F;
					}
					else
						comfortZoneOnCamPosYForCamera = (heightOnCameraPosZForCamera * 1.1F) / 10F;
				}
				
				// goToPosition always moves; other targets move only when they leave the comfort
				// zone away from an edge.
				if (!goToPosition)
				{
					if (toMoveTo.x < previousCameraPos.x - comfortZoneOnCamPosXForCamera && !isMinusEdgeX ||
					    toMoveTo.x > previousCameraPos.x + comfortZoneOnCamPosXForCamera && !isPlusEdgeX ||
					    toMoveTo.y < previousCameraPos.y - comfortZoneOnCamPosYForCamera && !isMinusEdgeY ||
					    toMoveTo.y > previousCameraPos.y + comfortZoneOnCamPosYForCamera && !isPlusEdgeY)
					{
						isNellyInTheMiddle = true;
					}
				}
				else if (goToPosition)
				{
					isNellyInTheMiddle = true;
				}
				if (isNellyInTheMiddle)
				{
					if (toMoveTo != Vector3zero && goToPosition)
					{
						finalCameraPosition = new Vector3(toMoveTo.x, toMoveTo.y, toMoveTo.z);
					}
					else if (toMoveTo != Vector3zero)
					{
						finalCameraPosition = new Vector3(toMoveTo.x, toMoveTo.y, previousCameraPos.z);
					}
					if (DisableHorizontalMovement)
					{
						finalCameraPosition.x = previousCameraPos.x;
					}
					if (DisableVerticalMovement)
					{
						finalCameraPosition.y = previousCameraPos.y;
					}
					
					// The clamp runs after the axis locks, so a locked coordinate lying outside
					// the limits is still pulled inside.
					if (finalCameraPosition.x > camLimitX)
					{
						finalCameraPosition.x = camLimitX;
					}
					else if (finalCameraPosition.x < -camLimitX)
					{
						finalCameraPosition.x = -camLimitX;
					}
					if (finalCameraPosition.y > camLimitY)
					{
						finalCameraPosition.y = camLimitY;
					}
					else if (finalCameraPosition.y < -camLimitY)
					{
						finalCameraPosition.y = -camLimitY;
					}
					
					
					
					
					float distance = Math.Abs(Vector3.Distance (finalCameraPosition, previousCameraPos));
					
					if (cameraControllerNo == 0 || cameraControllerNo == 1)
					{
						if (distance > 0.05F)
						{
							
							
							// With goToPosition and neither a time nor a speed, the MoveObject
							// gets the target through its boolean overload.
							if (goToPosition && Math.Abs(time) < 0.01 && Math.Abs(desiredSpeed) < 0.01)
							{
								mainCameraMO.SetTargetPosition (finalCameraPosition, true);
							}
							else if (Math.Abs(desiredSpeed) > 0.01)
							{
								// With a speed, the needed time is distance/speed. A shorter given
								// time moves only that fraction of the way. Example: distance 10,
								// speed 2 gives 5 s; a time of 2 gives Lerp 0.4, so the camera
								// covers 4 units in 2 s.
								float neededTime = Vector3.Distance(finalCameraPosition, lastCameraPos)/desiredSpeed;
								if (isEndOfMovement || Math.Abs(time) < 0.01 || time > neededTime)
								{
									time = neededTime;
								}
								else
								{
									Vector3 tempVector3 = Vector3.Lerp (lastCameraPos, finalCameraPosition, time / neededTime);
									finalCameraPosition = tempVector3;
								}
								mainCameraMO.SetTargetPosition (finalCameraPosition, time);
							}
							else if (Math.Abs(time) > 0.01)
							{
								mainCameraMO.SetTargetPosition (finalCameraPosition, time);
							}
									
							movingTimer = 10F;
							if (goToPosition)
							{
								// Moving calls are refused until Unblock runs after the move time.
								blockedByCommand = true;
								Invoke ("Unblock", time);
							}
							
							mainCameraMO.straight = straight;
							// Checked again because the Lerp above may have shortened the step.
							if ((Math.Abs(Vector3.Distance (finalCameraPosition, previousCameraPos)) > 0.05F))
							{
								mainCameraMO.Unsuspend ();
								previousCameraPos = finalCameraPosition;
							}
							
							if (!isEndOfMovement || goToPosition)
							{
								chainActive = true;
							}
						}
						else
						{
							// A step of 0.05 or less ends the chain without moving.
							chainActive = false;
						}
					}
					else if (cameraControllerNo == 2)
					{
						if (distance > 0.05F)
						{
							bool firstStepInChain = false;
							
							if (!chainActive)
							{
								firstStepInChain = true;
							}
							
							if (!isEndOfMovement)
							{
								chainActive = true;
							}
							
							
							// Mode 2 only queues the step; Update starts it once the countdown has
							// expired.
							vecs.Enqueue(finalCameraPosition);
							
							if (skippedTime > 0.01F)
							{
								time = time + skippedTime;
								skippedTime = 0F;
							}
							
							// For the first step of a chain, the queue's start is delayed by the
							// part of the move still inside the comfort zone. Example: time 1,
							// distance 4, overshoot 1 gives a delay of 0.75. The duration is then
							// rescaled from the distance and the size reported by the background.
							if (firstStepInChain && !toldManThatIsTheEnd && !goToPosition)
							{
								prolongationOfCameraMovement = time;
								
								float bgSize = 1F;
								if (bgCI == null)
									bgCI = gameObject.GetComponent<BackgroundClassInteractive>();
								if (bgCI)
									bgSize = bgCI.GetCurrentNellySize();
								
								float xDiff = 0F;
								
								if (finalCameraPosition.x < previousCameraPos.x - comfortZoneOnCamPosXForCamera)
								{
									xDiff = previousCameraPos.x - comfortZoneOnCamPosXForCamera - finalCameraPosition.x;
								}
								else if (finalCameraPosition.x > previousCameraPos.x + comfortZoneOnCamPosXForCamera)
								{
									xDiff = finalCameraPosition.x - (previousCameraPos.x + comfortZoneOnCamPosXForCamera);
								}
								
								float yDiff = 0F;
								
								if (finalCameraPosition.y < previousCameraPos.y - comfortZoneOnCamPosYForCamera)
								{
									yDiff = previousCameraPos.y - comfortZoneOnCamPosYForCamera - finalCameraPosition.y;
								}
								else if (finalCameraPosition.y > previousCameraPos.y + comfortZoneOnCamPosYForCamera)
								{
									yDiff = finalCameraPosition.y - (previousCameraPos.y + comfortZoneOnCamPosYForCamera);
								}
								
								float diff = (float)(Math.Sqrt(xDiff*xDiff+yDiff*yDiff));
								
								movingTimerFor2 =  time - (diff / distance * time);
								
								if (bgSize > 0.2F)
								{
									// Example: distance 4 and size 1 give (4/2)/1.5 = 1.33 s;
									// sizes of 0.2 or less fall back to distance/2.
									time = (distance / 2F) / (bgSize*1.5F);
								}
								else
								{
									time = distance / 2;
								}
								prolongationOfCameraMovement = (movingTimerFor2 + time) - prolongationOfCameraMovement;
							}
							
							// For any non-negative time the check holds, so the queued duration is
							// 80% of it (2 s becomes 1.6 s).
							float someTime = 0.2F*time;
							if (1.5F*someTime <= time)
								times.Enqueue(time - someTime);
							else
								times.Enqueue(time);
							
							
							chainCounter++;
							// The reference advances at queue time, so following calls measure
							// from the queued end point rather than from where the camera is now.
							previousCameraPos = finalCameraPosition;
							
							if (goToPosition)
							{
								blockedByCommand = true;
								Invoke ("Unblock", time);
							}
						}
					}
					else
					{
						// Modes that are none of 0–2 only bank their time for the next mode-2
						// step.
						skippedTime += time;
					}
				}
			}
			// The closing call always resets the chain, even after the branches above have set it
			// active.
			if (isEndOfMovement)
			{
				chainCounter = 0;
				chainActive = false;
			}
		}
		else if (rbController)
		{
			// Targets given at camera depth are shifted 21 units forward so that LateUpdate's
			// offset brings the camera back to them.
			if (toMoveTo.z < 15)
			{
				toMoveTo.z = toMoveTo.z + 21;
			}
			
			// A positive time moves the body; otherwise it is placed at the target at once.
			if (time > 0.01F)
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB");
				if (theRigidBody)
				{
					if (!theRBS)
						theRBS=theRigidBody.GetComponent<RBScript> ();
					if (theRBS)
					{
						theRBS.MoveRBToPosition(toMoveTo, false);
					}
				}
			}
			else
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB");
				if (theRigidBody)
				{
					if (!theRBS)
						theRBS=theRigidBody.GetComponent<RBScript> ();
					if (theRBS)
					{
						theRBS.BeamRBToPosition (toMoveTo, false);
					}
				}
			}
		}
		else if (rb3DController)
		{
			if (toMoveTo.z < 15)
			{
				toMoveTo.z = toMoveTo.z + 21;
			}
			
			if (time > 0.01F)
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB3D");
				if (theRigidBody)
				{
					if (!theRB3DS)
						theRB3DS=theRigidBody.GetComponent<RB3DScript> ();
					if (theRB3DS)
					{
						theRB3DS.MoveRBToPosition(toMoveTo, false);
					}
				}
			}
			else
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB3D");
				if (theRigidBody)
				{
					// The 3D body's transform is set directly before its script is told to place
					// it as well.
					theRigidBody.transform.position = toMoveTo;
					if (!theRB3DS)
						theRB3DS=theRigidBody.GetComponent<RB3DScript> ();
					if (theRB3DS)
					{
						if (theRB3DS)
						{
							theRB3DS.BeamRBToPosition (toMoveTo, false);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming this method breaks the scheduled unblock.
	/// </summary>
	public void Unblock()
    {
			blockedByCommand = false;
	}

	/// <summary>
	/// Halts the MoveObject, drops all queued mode-2 steps and forgets the reference position, so
	/// the next move reseeds it from the current position.
	/// </summary>
	public void StopMovement()
    {
        if (mainCameraMO == null)
            mainCameraMO = GetCamerasMoveObject();
        if (mainCameraMO != null)
        {
            mainCameraMO.Suspend();
        }

        if (mainCameraMO == null)
            mainCameraMO = GetCamerasMoveObject();
        if (mainCameraMO != null)
        {
            mainCameraMO.Suspend();
        }
        if (vecs.Count > 0)
			vecs.Clear ();
		if (times.Count > 0)
			times.Clear ();
		previousCameraPos = Vector3zero;
		movingTimerFor2 = 0F;
		chainActive = false;
		chainCounter = 0;
	}
	
    void Awake()
    {
        // Portrait screens are inverted so that the ratio is always at least 1; for example
        // 1080×1920 gives 0.5625 and becomes 1.778.
        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;
        aspectRatio = ScreenWidth/ScreenHeight;
        if (aspectRatio < 1)
        {
            aspectRatio = 1/aspectRatio;
        }
		aspectRatio = Math.Abs(aspectRatio);

		// The MoveObject and background size are resolved before the main-camera check, so they
		// are set even when Awake returns early.
		mainCameraMO = GetCamerasMoveObject ();
		
		if (heightBGInWorldCoordinates < 0.01f || widthBGInWorldCoordinates < 0.01f)
			DetermineHeightAndWidthBGInWorldCoordinates();
	
		bgCI = gameObject.GetComponent<BackgroundClassInteractive>();
		
		theCamera = Camera.main;
		
		if (theCamera == null)
			return;

        // Without a BackgroundClassInteractive, the camera's current projection decides the
        // full-screen mode.
        if (bgCI != null)
            fullScreen = bgCI.FullScreen;
        else
            fullScreen = theCamera.orthographic;
		
		if (bgCI)
		{
			cameraControllerNo = bgCI.CameraControllerInUse;
			// Out-of-range modes fall back to 0; only 4 and 5 switch on the rigid-body paths.
			if (cameraControllerNo > 5)
				cameraControllerNo = 0;
			
			if (cameraControllerNo == 4)
				rbController = true;

			else if (cameraControllerNo == 5)
				rb3DController = true;			
		
			straight = true;
			
			int checkXComfortZone = bgCI.comfortZoneXInPercent;
			int checkYComfortZone = bgCI.comfortZoneYInPercent;
			// Both percentages are copied together once either is positive, so a 0 on the other
			// axis gives that axis a zero comfort zone.
			if (checkXComfortZone > 0 || checkYComfortZone > 0)
			{
				comfortZoneXInPercent = checkXComfortZone;
				comfortZoneYInPercent = checkYComfortZone;
			}
		}

        double defRatio = 16 / 9D;
		bool camGame = true;
        // camGame is always true here, so the test reduces to full screen with the forward
        // rendering path.
        if ((fullScreen && !camGame) || (fullScreen && camGame && theCamera.actualRenderingPath == RenderingPath.Forward))
        {
            if (!theCamera.orthographic)
                theCamera.orthographic = true;
            // Screens narrower than 16:9 get a larger orthographic size so the 16:9 width stays
            // visible; for example 4:3 gives (1.778/1.333)·5.38 = 7.17. Wider screens keep 5.38
            // and cap the ratio.
            if (aspectRatio < defRatio)
            {
                theCamera.orthographicSize = (float)((defRatio / aspectRatio) * 5.38);
            }
            else
            {
                theCamera.orthographicSize = 53.8F / 10F;
                aspectRatio = (float)defRatio;
            }
        }
        else
        {
            if (theCamera.orthographic)
                theCamera.orthographic = false;
            // Perspective field of view shrinks as the ratio grows: 4:3 gives 39.45, near 16:9
            // (within 0.1) gives 29.98, and wider screens give 29.59 with the ratio capped to
            // 16/9.
            if (aspectRatio < defRatio)
            {
                theCamera.fieldOfView = (float)(52.6 / aspectRatio);
            }
            else if (Math.Abs(aspectRatio - defRatio) < 0.1F)
            {
                theCamera.fieldOfView = (float)(53.3 / defRatio);
            }
            else
            {
                theCamera.fieldOfView = (float)(52.6 / defRatio);
                aspectRatio = (float)defRatio;
            }
        }
		
		FunAnimator fa = theCamera.GetComponent<FunAnimator>();
		// Only an enabled, active FunAnimator with a non-zero repeat vector narrows the vertical
		// limits.
		if (fa != null && fa.enabled && fa.RepeatChangeVector != Vector3zero && fa.GetInactive() == false)
		{
			funAnimActive = true;
			changeVector = fa.RepeatChangeVector;
			changeVector = new Vector3 (Math.Abs(changeVector.x), Math.Abs(changeVector.y), Math.Abs(changeVector.z));
		}
		
		GameObject gO22 = GameObject.FindGameObjectWithTag("PersistentTag");
        if (gO22 != null && theAppInfos == null)
        {
            theAppInfos = gO22.GetComponent<PersistentScript>();
        }
		
		if (rbController)
		{
			// Disable flags set before startup are pushed to the rigid-body script, because the
			// public setters are not called for them.
			if (DisableHorizontalMovement)
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB");
				if (theRigidBody)
				{
					if (!theRBS)
						theRBS=theRigidBody.GetComponent<RBScript> ();
					if (theRBS)
					{
						theRBS.DisableHorizontalMovement ();
					}
				}						
			}
			if (DisableVerticalMovement)
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB");
				if (theRigidBody)
				{
					if (!theRBS)
						theRBS=theRigidBody.GetComponent<RBScript> ();
					if (theRBS)
					{
						theRBS.DisableVerticalMovement ();
					}
				}						
			}
		}
		else if (rb3DController)
		{
			if (DisableHorizontalMovement)
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB3D");
				if (theRigidBody)
				{
					if (!theRB3DS)
						theRB3DS=theRigidBody.GetComponent<RB3DScript> ();
					if (theRB3DS)
					{
						theRB3DS.DisableHorizontalMovement ();
					}
				}
			}
			if (DisableVerticalMovement)
			{
				if (!theRigidBody)
					theRigidBody = GameObject.Find("CameraRB3D");
				if (theRigidBody)
				{
					if (!theRB3DS)
						theRB3DS=theRigidBody.GetComponent<RB3DScript> ();
					if (theRB3DS)
					{
						theRB3DS.DisableVerticalMovement ();
					}
				}
			}
		}
	}
}
