using UnityEngine;
using System;


public class MoveObject : MonoBehaviour {
  private  Vector3 _target = Vector3zero;
  Vector3 _start;
	private Vector3 _targetSize = Vector3zero;
  Vector3 _startSize;
  Color32 _startColor;
  Color32 _targetColor;
	private Vector3 _previousVector;
	private Quaternion _targetRotation = Quaternion.Euler(Vector3zero);
	Quaternion _startRotation;
	float _startFOV;
	float _targetFOV;
	float _startOS;
	float _targetOS;
  float _t, _tS, _tR;
	
	float _ttCC;
	float _ttcfov;
	float _ttcos;
  float _timeToMove;
  float _timeToGrow;
	float _timeToRotate;
	float _timeToChangeColor;
	float _timeToChangeFOV;
	float _timeToChangeOS;
  
	private bool suspended;
	private bool changeColor = false;
  private bool move = false;
	private bool objectHasParent = false;
	private bool relativeToParent = false;
  private bool grow = false;
	private bool rotate = false;
  private bool invisible = false;
  private bool onlyInvisible = false;
  private bool fov = false;
  private bool os = false;
	private bool destruct = false;
	private bool protagonist = false;
	public bool straight = false;
	private bool verySmoothPosition = false;
	private bool verySmoothGrow = false;
	private bool beginningMove = false;
	private bool informOnFinished = false;
	private bool informOfEndOfChain = false;
	private bool earlyBird = false;

	private float startupTime;
	private float doubleStartupTime;
	
	private string messageSuffix = string.Empty;
	private string myName;
  const float Ttr = 0.6f;
  const float Ttm = 0.65f;
  const float Tts = 0.6f;
  const float Ttcc = 0.6f;
  const float Ttcfovs = 2.0f;
  const float Ttcos = 2.0f;
	const string cameraName= "Camera";

	const string movementFinished = "MovementFinished";
	const string movementChainFinished = "MovementChainFinished";
  static readonly Vector3 Vector3zero = new Vector3(0.0f,0.0f,0.0f);

	const string nameString = "name";

	float theDeltaTime = 0.0f;
	float step;
	
	TextMesh textM;
	bool alignCenter = false;
	Camera theCam;
	Transform  myTransform;
	Rigidbody  myRigidbody;
	Renderer  myRenderer;
  bool parentHasMO = false;
	bool myTransformSet = false;
	bool myRigidbodySet = false;

  /// <summary>
  /// Initialize this instance.
  /// </summary>
	void Awake() {
		_timeToMove = Ttm;
		_timeToGrow = Tts;
		_timeToRotate = Ttr;
		_timeToChangeColor = Ttcc;
		_timeToChangeOS = Ttcos;
		_timeToChangeFOV = Ttcfovs;
    
    // The component starts suspended and does nothing until Unsuspend is called.
    suspended = true;
    if (earlyBird) suspended = false;
    
    myTransform = transform;
    if(myTransform) myTransformSet = true;

    // Cached once here. Movement and rotation go through this body when it exists.
    myRigidbody = gameObject.GetComponent<Rigidbody>();
    if(myRigidbody) myRigidbodySet = true;
    
    informOnFinished = false;
		informOfEndOfChain = false;
    
    startupTime = 0.3f;
    doubleStartupTime = 2.0f*startupTime;

		// Any object whose name contains "Camera" moves linearly instead of eased.
		if(gameObject.name.Contains(cameraName)) {
			straight = true;
		}
  }

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset() {
		// Only position, size and rotation are stopped. Colour, FOV and orthographic-size changes
		// keep running.
		move = false;
		grow = false;
		rotate = false;
	}

	/// <summary>
	/// Maps normalised time to a progress value, with a cosine ease over the opening fraction
	/// startupTime/_timeToMove. With the defaults (0.3 and 0.65) that fraction is about 0.46.
	/// Before it, time is multiplied by speedup, about 2.17, eased, then divided by speedup.
	/// Algorithm 1 uses the cubic variant instead.
	/// </summary>
	float MyAccelerate(float timeToTake, int algorithm) {
		float result;
		
		if(algorithm == 1) {
			result = MySmoothStep(timeToTake);
		}
		else {
			if((_timeToMove > 0.01f) && (timeToTake > (startupTime / _timeToMove))) {
				result = timeToTake;
			}
			else {
				if(startupTime > 0.01f) {
					float speedup = _timeToMove / startupTime;
					timeToTake = timeToTake * speedup;
					timeToTake = Mathf.Clamp(timeToTake, 0.0f, 1.0f);
					if(speedup > 0.01f) {
						result = (1.0f - Mathf.Cos((timeToTake * Mathf.PI) / 2.0f)) / speedup;
					}
					else {
						result = 1.0f - Mathf.Cos((timeToTake * Mathf.PI) / 2.0f);
					}
				} 
				else {
					result = timeToTake;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same scheme with a cubic smoothstep over doubleStartupTime (0.6). With _timeToMove 0.65,
	/// speedup is about 1.08. Both helpers read _timeToMove whatever channel they are used for.
	/// </summary>
	float MySmoothStep(float timeToTake) {
		float result;
		if((_timeToMove > 0.01f) && (timeToTake > (startupTime / _timeToMove))) {
			result = timeToTake;
		}
		else {
			if(doubleStartupTime > 0.001f) {
				float speedup = _timeToMove / doubleStartupTime;
				timeToTake = timeToTake * speedup;
				timeToTake = Mathf.Clamp(timeToTake, 0.0f, 1.0f);
				if(speedup > 0.01f) {
					result = (timeToTake*timeToTake)*(3.0f - (2.0f*timeToTake))/speedup;
				}
				else {
					result = (timeToTake*timeToTake)*(3.0f - (2.0f*timeToTake));
				}
			}
			else {
				result = timeToTake;
			}
		}
		return result;
	}

  /// <summary>
  /// Update this instance.
  /// </summary>
  void Update() {
    // While suspended nothing runs, including the sleep branch below, so finish messages, hiding
    // and destruction wait until the component is unsuspended.
    if(!suspended) {
			
			// Any active channel keeps the component awake. Once every channel has cleared its
			// flag, the next frame falls into the sleep branch, which runs its one-off work and
			// then suspends again.
			if(move || grow || rotate || changeColor || fov || os) {
				if( !myTransformSet && (myTransform == null)) {
		    	myTransform = transform;
		    }
				else { myTransformSet = true; }
		    theDeltaTime = Time.deltaTime;
			
		    if(move) {
					if(!protagonist) {
						if(straight) {
							// Cameras and callers that set straight get linear motion. Everything
							// else is eased by SmoothStep, or by SmoothStep applied twice when
							// verySmoothPosition is set.
							step = _t;
						}
						else {
							step = Mathf.SmoothStep(0.0f, 1.0f, _t);
							if(verySmoothPosition) {
								step = Mathf.SmoothStep(0.0f, 1.0f, step);
							}
						}
					}
					else {
						//Move worm
						step = _t;
					}
		      if(relativeToParent && objectHasParent) { //DialogIcon
		      	myTransform.localPosition = Vector3.Lerp(_start, _target, step);
		      }
		      else if(myRigidbodySet) {
		        // When a Rigidbody exists it is moved through the body rather than the transform,
		        // so the physics state follows the object.
		        myRigidbody.position = Vector3.Lerp(_start, _target, step);
		      }
		      else {
		        myTransform.position = Vector3.Lerp(_start, _target, step);
		      }
		      
		    	// The text anchor switches to centred only once the move is past its halfway
		    	// point, and only once per AlignTextMiddle call.
		    	if(alignCenter && step > 0.5f && textM != null) {
		      	textM.anchor = TextAnchor.MiddleCenter;
		      	alignCenter = false;
		      }
		      
		      // Lerp clamps its parameter, so once _t passes 1 the object lands exactly on
		      // _target. The distance test reads world position, so it is skipped for
		      // parent-relative moves, which write localPosition instead.
		      if(step >= 1.0f && (Vector3.Distance(_target, myTransform.position) < 0.001f || relativeToParent)) {
		      	move = false;
		      }
		      // Progress advances after the pose is applied, so the first frame shows the start
		      // pose. For example, Ttm of 0.65 s at 60 fps takes about 39 frames to reach 1.
		      _t += theDeltaTime / _timeToMove;
		    }
		
		    if(grow) {
		      if(!protagonist) {
						step = _tS;
						if(verySmoothGrow) {
							step = Mathf.SmoothStep(0.0f, 1.0f, step);
						}
					}
					else {
        		//Grow and shrink worm
        		float sizeMultiplier = Math.Abs(_targetSize.y / _startSize.y);
	        	if(sizeMultiplier > 0.5f && sizeMultiplier < 2.0f) {
		        	step = _tS;
		        }
		        else {
		        	step = Mathf.Clamp01(_tS);
		        	step = 1.0f - (step - 1.0f) * (step - 1.0f);
		        }
					}
					
		      // Lerp clamps, so overshooting _tS still ends exactly on _targetSize. Completion is
		      // checked on the x scale alone, with a tolerance of 0.01.
		      myTransform.localScale = Vector3.Lerp(_startSize, _targetSize, step);
		      if(step >= 1.0f && Math.Abs(myTransform.localScale.x - _targetSize.x) < 0.01f) {
		        grow = false;
		      }
		      _tS += theDeltaTime / _timeToGrow;
		    }
		
				if(rotate) {
					step = Mathf.SmoothStep(0.0f, 1.0f, _tR);
					if(myRigidbodySet) {
			 			myRigidbody.rotation = Quaternion.Slerp(_startRotation, _targetRotation, step);
			 		}
			 		else {
			 			myTransform.rotation = Quaternion.Slerp(_startRotation, _targetRotation, step);
			 		}
			 		// Rotation ends once eased progress reaches 1 and the transform is within 0.2
			 		// degrees of the target.
			 		if(step >= 1.0f && Quaternion.Angle(myTransform.rotation, _targetRotation) < 0.2f) {
			    	rotate = false;
			    }
			    _tR += theDeltaTime / _timeToRotate;
				}
				
		    if(changeColor) {
		      if(myRenderer == null && myTransform) {
		    		myRenderer = myTransform.GetComponent<Renderer>();
		    	}
		    	if(myRenderer) {
			      // Renderer.material gives this object its own material instance, so only this
			      // renderer changes colour. The Color32 endpoints are converted to Color for
			      // Lerp.
			      myRenderer.material.color = Color.Lerp(_startColor, _targetColor, _ttCC);
		        // Completion compares only the red channel, converted from 0–255 to 0–1, with a
		        // tolerance of 0.1.
		        if(_ttCC >= 1.0f && Math.Abs(_targetColor.r/255.0f - myRenderer.material.color.r) < 0.1f) {
		           changeColor = false;
		        }
		        _ttCC += theDeltaTime / _timeToChangeColor;
		      }
		    }
				
				// Orthographic size and FOV animate only when a Camera was found by one of the
				// setters. Otherwise the flag stays set and the component never goes to sleep.
				if(os && theCam != null) {
					theCam.orthographicSize = Mathf.Lerp(_startOS, _targetOS, _ttcos);
					if(_ttcos >= 1.0f && Math.Abs(_targetOS - theCam.orthographicSize) < 0.1f) {
						os = false;
					}
					_ttcos += theDeltaTime / _timeToChangeOS;
				}
				
				if(fov && theCam != null) {
					theCam.fieldOfView = Mathf.Lerp(_startFOV, _targetFOV, _ttcfov);
					if(_ttcfov >= 1.0f && Math.Abs(_targetFOV - theCam.fieldOfView) < 0.1f) {
						fov = false;
					}
					_ttcfov += theDeltaTime / _timeToChangeFOV;
				}
		  }
		  else {//Sleep
		    // The sleep branch runs once per transition to idle. Very-smooth modes and the
		    // beginning-move flag are cleared here, so each must be requested again for the next
		    // move.
		    suspended = true;
				verySmoothPosition = false;
				verySmoothGrow = false;
				beginningMove = false;
				
				// SendMessage with DontRequireReceiver lets objects without a handler ignore the
				// notification. The suffix is cleared by whichever message uses it first, so if
				// both notifications are pending, the chain message goes out without the suffix.
				if(informOnFinished) {
					informOnFinished = false;
      		if(string.IsNullOrEmpty(messageSuffix)) {
						gameObject.SendMessage(movementFinished, SendMessageOptions.DontRequireReceiver);
					}
					else {
						// For example, the suffix "Door" produces a call to MovementFinishedDoor
						// on every script on this GameObject.
						string temp = movementFinished+messageSuffix;
						gameObject.SendMessage(temp, SendMessageOptions.DontRequireReceiver);
						messageSuffix = string.Empty;
					}
      	}
				
				if(informOfEndOfChain) {
					informOfEndOfChain = false;
					if(string.IsNullOrEmpty(messageSuffix)) {
						gameObject.SendMessage(movementChainFinished, SendMessageOptions.DontRequireReceiver);
					}
					else {
						string temp = movementChainFinished+messageSuffix;
						gameObject.SendMessage(temp, SendMessageOptions.DontRequireReceiver);
						messageSuffix = string.Empty;
					}
      	}
				
        if(myRenderer == null && myTransform) {
		    	myRenderer = myTransform.GetComponent<Renderer>();
		    }

        // Deferred hiding is applied here, after movement has ended. On this object and its direct
        // children the renderer is disabled. A 2D collider is disabled only when no 3D Collider is
        // found.
        if(invisible) {
          if(myRenderer) myRenderer.enabled = false;
          Collider col = gameObject.GetComponent<Collider>();
          if(col != null) {
            col.enabled = false;
          }
          else {
            Collider2D polCol = gameObject.GetComponent<Collider2D>();
            if(polCol != null) {
              polCol.enabled = false;
            }
          }
          
          if(transform.childCount > 0) {
						foreach(Transform child in transform) {
							Renderer temp = child.GetComponent<Renderer>();
			        if(temp) temp.enabled = false;
			      
				      Collider tempCol = child.GetComponent<Collider>();
				      if(tempCol != null) {
				        tempCol.enabled = false;
				      }
				      else {
				        Collider2D tempPolCol = child.GetComponent<Collider2D>();
				        if(tempPolCol != null) {
			            tempPolCol.enabled = false;
				        }
				      }
						}
					}
        }
        else if(onlyInvisible && myRenderer) {
          myRenderer.enabled = false;
        }
        else if(myRenderer && !myRenderer.enabled) {
					myRenderer.enabled = true;
				
				  if(transform.childCount > 0) {
						foreach(Transform child in transform) {
							Renderer temp = child.GetComponent<Renderer>();
			        if(temp) {
								temp.enabled = true;
							}
						}
					}
			  }
				
				// Destruction looks the object up by the stored name, so it hits the first active
				// GameObject with that name, which may not be this one.
				if(destruct) {
					Destroy(GameObject.Find(myName));
				}
      }
    }
  }

	/// <summary>
	/// Sets the message.
	/// </summary>
	/// <param name="m">M.</param>
	public void SetMessage(string m) {
		// A null or empty suffix is ignored, so an earlier suffix stays in place.
		if(!string.IsNullOrEmpty(m)) {
			messageSuffix = m;
		}
	}

  /// <summary>
  /// Sets the position of the target.
  /// </summary>
  /// <param name="newTargetPosition">New target position.</param>
  public void SetTargetPosition(Vector3 newTargetPosition) {
		SetTargetPosition(newTargetPosition, Ttm);
  }

  /// <summary>
  /// Sets the position of the target.
  /// </summary>
  /// <param name="newTargetPosition">New target position.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetTargetPosition(Vector3 newTargetPosition, bool immediately) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(immediately && myTransform) {
			myTransform.position = newTargetPosition;
		} 
		else {
			SetTargetPosition(newTargetPosition, Ttm);
		}
  }

  /// <summary>
  /// Sets the position of the target.
  /// </summary>
  /// <param name="newTargetPosition">New target position.</param>
	/// <param name="time">Time.</param>
  public void SetTargetPosition(Vector3 newTargetPosition, float time) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myTransform) {
			// A time under 1 ms snaps to the target without animating, and no finish notification
			// results from this call.
			if(time < 0.001f) {
				myTransform.position = newTargetPosition;
			}
			else {
				// A new request always restarts from the current position, with _t at 0. If the
				// object is idle and already at the target, nothing is started.
				_start = myTransform.position;
				if(move || _start != newTargetPosition) {
					_target = newTargetPosition;
					_timeToMove = time;
					_t = 0.0f;
					move = true;
					relativeToParent = false;
				}
			}
		}
  }

  /// <summary>
  /// Sets the position of the target.
  /// </summary>
  /// <param name="newTargetPosition">New target position.</param>
  /// <param name="time">Time.</param>
  /// <param name="startOfMovement">If set to <c>true</c> start of movement.</param>
  public void SetTargetPosition(Vector3 newTargetPosition, float time, bool startOfMovement) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myTransform) {
			if(time < 0.001f) {
				myTransform.position = newTargetPosition;
			}
			else {
				_start = myTransform.position;
				if(move || _start != newTargetPosition) {
					_target = newTargetPosition;
					_timeToMove = time;
					_t = 0.0f;
					move = true;
					// Moves started through this overload use raw linear progress, and the grow
					// channel switches to its own step rules. The flag is never cleared in the
					// shown code.
					protagonist = true;
					beginningMove = startOfMovement;
					relativeToParent = false;
				}
			}
		}
  }
  
  /// <summary>
  /// Sets the relative target position.
  /// </summary>
  /// <param name="relativeTargetPosition">Relative target position.</param>
  public void SetRelativeTargetPosition(Vector3 relativeTargetPosition) {
  	SetRelativeTargetPosition(relativeTargetPosition, Ttm);
  }

  /// <summary>
  /// Sets the relative target position.
  /// </summary>
  /// <param name="relativeTargetPosition">Relative target position.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetRelativeTargetPosition(Vector3 relativeTargetPosition, bool immediately) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(immediately && myTransform) {
			myTransform.position = myTransform.position + relativeTargetPosition;
		} 
		else {
			SetRelativeTargetPosition(relativeTargetPosition, Ttm);
		}
  }

  /// <summary>
  /// Sets the relative target position.
  /// </summary>
  /// <param name="relativeTargetPosition">Relative target position.</param>
	/// <param name="time">Time.</param>
  public void SetRelativeTargetPosition(Vector3 relativeTargetPosition, float time) {
    SetRelativeTargetPosition(relativeTargetPosition, time, false);
  }

	/// <summary>
	/// Sets the relative target position.
	/// </summary>
	/// <param name="relativeTargetPosition">Relative target position.</param>
	/// <param name="time">Time.</param>
	/// <param name="theRelativeToParent">If set to <c>true</c> the object will go to the position relative to the target, that is a local position.</param>
  public void SetRelativeTargetPosition(Vector3 relativeTargetPosition, float time, bool theRelativeToParent) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myTransform) {
			if(time < 0.001f) {
				myTransform.position = myTransform.position + relativeTargetPosition;
			}
			else {
				// Parent-relative mode treats the argument as the absolute local target. It
				// applies only when the immediate parent carries a MoveObject, a check that is
				// cached once it succeeds.
				relativeToParent = false;
				if(theRelativeToParent) {
				//Use this for moving objects at parent of a parent, note that parent does not have MoveObject attached
				//At the moment only DialogIcon uses it
	      	if(!parentHasMO && myTransform.parent) {
						GameObject gO = myTransform.parent.gameObject;
						if(gO) {
							MoveObject mO = gO.GetComponent<MoveObject>();
        			if(mO) {
								parentHasMO = true;
							}
						}
					}
	      	if(parentHasMO && myTransform.parent != null) {
						// Consecutive parent-relative moves start from the previous requested
						// local target rather than the current localPosition. A zero vector counts
						// as no previous target.
						if(_previousVector != Vector3zero) {
							_start = _previousVector;
						}
						else { 
							_start = myTransform.localPosition;
						}
						_previousVector = relativeTargetPosition;
		        _target = relativeTargetPosition;
		        objectHasParent = true;
		        relativeToParent = true;
		      }
		      else {
						_start =  myTransform.position;
						// While a move is running, offsets build up on the pending target. For
						// example, two calls of (1,0,0) during one move end 2 units away. A zero
						// _target counts as unset.
						if(!move || _target == Vector3zero) {
							_target = myTransform.position + relativeTargetPosition;
						}
						else {
							_target = _target + relativeTargetPosition;
						}
		      }
				}
				else { 
					_start = myTransform.position;
					if(!move || _target == Vector3zero) {
						_target = myTransform.position + relativeTargetPosition;
					}
					else {
						_target = _target + relativeTargetPosition;
					}
				}
				_timeToMove = time;
				_t = 0.0f;
				move = true;
			}
		}
  }

  /// <summary>
  /// Sets the target size.
  /// </summary>
  /// <param name="newTargetSize">New target size.</param>
  public void SetTargetSize(Vector3 newTargetSize) {
  	SetTargetSize(newTargetSize, Tts);
  }

  /// <summary>
  /// Sets the target size.
  /// </summary>
  /// <param name="newTargetSize">New target size.</param>
  /// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetTargetSize(Vector3 newTargetSize, bool immediately) {
		// The immediate path applies all three components of the new size as given. The animated
		// path scales uniformly from x.
		if(immediately) {
			if(myTransform == null) {
				myTransform = transform;
			}
    	myTransform.localScale = newTargetSize;
		} 
		else {
			SetTargetSize(newTargetSize, Tts);
		}
  }

  /// <summary>
  /// Sets the target size.
  /// </summary>
  /// <param name="newTargetSize">New target size.</param>
  /// <param name="time">Time.</param>
  public void SetTargetSize(Vector3 newTargetSize, float time) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(time < 0.001f) {
      myTransform.localScale = newTargetSize;
    }
    else {
      _startSize = myTransform.localScale;
      // Only x decides whether to animate. y follows x's ratio and z is kept. For example, start
      // (2,4,1) and target (3,…) give a ratio of 1.5 and a final size of (3,6,1). From an x of
      // zero there is no ratio, so x and y are taken from the target as given.
      if(grow || Math.Abs(_startSize.x - newTargetSize.x) > 0.001f) {
  			float xRatio = newTargetSize.x / _startSize.x;
      	_targetSize = _startSize.x != 0 ? new Vector3(_startSize.x*xRatio, _startSize.y*xRatio, _startSize.z) : new Vector3(newTargetSize.x, newTargetSize.y, _startSize.z);
      	_timeToGrow = time;
      	_tS = 0.0f;
      	grow = true;
      }
    }
  }

  /// <summary>
  /// Sets the very smooth target size.
  /// </summary>
  /// <param name="newTargetSize">New target size.</param>
  /// <param name="time">Time.</param>
  public void SetVerySmoothTargetSize(Vector3 newTargetSize, float time) {
		// The flag is cleared only when the component next goes to sleep.
		verySmoothGrow = true;
  	SetTargetSize(newTargetSize, time);
  }

  /// <summary>
  /// Sets the very smooth target size.
  /// </summary>
  /// <param name="newTargetSize">New target size.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetVerySmoothTargetSize(Vector3 newTargetSize, bool immediately) {
		if(myTransform == null) {
    	myTransform = transform;
    }
    if(immediately && myTransform) {
			myTransform.localScale = newTargetSize;
		} 
		else {
			SetVerySmoothTargetSize(newTargetSize, Tts);
		}
  }

  /// <summary>
  /// Sets the relative target size.
  /// </summary>
  /// <param name="timesNewSize">Times new size.</param>
  public void SetRelativeTargetSize(float timesNewSize) {
  	SetRelativeTargetSize(timesNewSize, Tts);
  }

  /// <summary>
  /// Sets the relative target size.
  /// </summary>
  /// <param name="timesNewSize">Times new size.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetRelativeTargetSize(float timesNewSize, bool immediately) {
		if(immediately) {
			if(myTransform == null) {
				myTransform = transform;
			}
    	myTransform.localScale = new Vector3(myTransform.localScale.x*timesNewSize, myTransform.localScale.y*timesNewSize, myTransform.localScale.z);
		} 
		else {
			SetRelativeTargetSize(timesNewSize, Tts);
		}
  }

  /// <summary>
  /// Sets the relative target size.
  /// </summary>
  /// <param name="timesNewSize">Times new size.</param>
  /// <param name="time">Time.</param>
  public void SetRelativeTargetSize(float timesNewSize, float time) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(time < 0.001f) {
      myTransform.localScale = new Vector3(myTransform.localScale.x*timesNewSize, myTransform.localScale.y*timesNewSize, myTransform.localScale.z);
    }
    else if(Math.Abs(timesNewSize - 1.0f) > 0.001f) {
      _startSize = myTransform.localScale;
      if(!grow || _targetSize == Vector3zero) {
      	_targetSize = new Vector3(_startSize.x*timesNewSize, _startSize.y*timesNewSize, _startSize.z);
      }
      else {
      	_targetSize = new Vector3(_targetSize.x*timesNewSize, _targetSize.y*timesNewSize, _targetSize.z);
      }
      _timeToGrow = time;
      _tS = 0.0f;
      grow = true;
    }
  }
  
  /// <summary>
  /// Sets the target rotation in euler angles form.
  /// </summary>
  /// <param name="newTargetRotation">New target rotation.</param>
  public void SetTargetRotation(Quaternion newTargetRotation) {
		SetTargetRotation(newTargetRotation, Ttr);
	}

  /// <summary>
  /// Sets the target rotation in euler angles form.
  /// </summary>
  /// <param name="newTargetRotation">New target rotation.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
	public void SetTargetRotation(Quaternion newTargetRotation, bool immediately) {
		if(immediately) {
			if(myTransform == null) {
				myTransform = transform;
			}
    	myTransform.rotation = newTargetRotation;
		} 
		else {
			SetTargetRotation(newTargetRotation, Ttr);
		}
  }

  /// <summary>
  /// Sets the target rotation.
  /// </summary>
  /// <param name="newTargetRotation">New target rotation.</param>
  /// <param name="time">Time.</param>
	public void SetTargetRotation(Quaternion newTargetRotation, float time) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(time < 0.001f) {
      myTransform.rotation = newTargetRotation;
    }
    else {
      _startRotation = myTransform.rotation;
      if(rotate || _startRotation != newTargetRotation) {
      	_targetRotation = newTargetRotation;
      	_timeToRotate = time;
      	_tR = 0.0f;
      	rotate = true;
      }
    }
  }

  /// <summary>
  /// Sets the relative target rotation, euler angles.
  /// </summary>
  /// <param name="relativeTargetRotation">Relative target rotation.</param>
	public void SetRelativeTargetRotation(Vector3 relativeTargetRotation) {
		SetRelativeTargetRotation(relativeTargetRotation, Ttr);
	}

  /// <summary>
  /// Sets the relative target rotation, euler angles.
  /// </summary>
  /// <param name="relativeTargetRotation">Relative target rotation.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
	public void SetRelativeTargetRotation(Vector3 relativeTargetRotation, bool immediately) {
		if(immediately) {
			if(myTransform == null) {
				myTransform = transform;
			}
    	myTransform.rotation = Quaternion.Euler(myTransform.rotation.eulerAngles + relativeTargetRotation);
		} 
		else {
			SetRelativeTargetRotation(relativeTargetRotation, Ttr);
		}
	}

  /// <summary>
  /// Sets the relative target rotation, euler angles.
  /// </summary>
  /// <param name="relativeTargetRotation">Relative target rotation.</param>
	/// <param name="time">Time.</param>
	public void SetRelativeTargetRotation(Vector3 relativeTargetRotation, float time) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(time < 0.001f) {
      myTransform.rotation = Quaternion.Euler(myTransform.rotation.eulerAngles + relativeTargetRotation);
    }
    else if(relativeTargetRotation != Vector3zero) {
      _startRotation = myTransform.rotation;
      // An identity target counts as unset. While rotating, offsets add to the pending target's
      // Euler angles.
      if(!rotate || _targetRotation == Quaternion.Euler(Vector3zero)) {
      	_targetRotation = Quaternion.Euler(myTransform.rotation.eulerAngles + relativeTargetRotation);
      }
      else {
      	_targetRotation = Quaternion.Euler(_targetRotation.eulerAngles + relativeTargetRotation);
      }
      _timeToRotate = time;
      _tR = 0.0f;
      rotate = true;
    }
  }

  /// <summary>
  /// Sets the color of the target.
  /// </summary>
  /// <param name="newTargetColor">New target color.</param>
  public void SetTargetColor(Color32 newTargetColor) {
		SetTargetColor(newTargetColor, Ttcc);
  }

  /// <summary>
  /// Sets the color of the target.
  /// </summary>
  /// <param name="newTargetColor">New target color.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetTargetColor(Color32 newTargetColor, bool immediately) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    // The renderer is looked up lazily and cached. Without one, colour calls do nothing.
    if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }
    if(myRenderer) {
			if(immediately) {
				if(myTransform == null) {
					myTransform = transform;
				}
				if(myRenderer == null && myTransform) {
		    	myRenderer = myTransform.GetComponent<Renderer>();
		    }
				if(myRenderer) {
    			myRenderer.material.color = newTargetColor;
				}
			} 
			else {
				SetTargetColor(newTargetColor, Ttcc);
			}
		}		
  }

  /// <summary>
  /// Sets the color of the target.
  /// </summary>
  /// <param name="newTargetColor">New target color.</param>
  /// <param name="time">Time.</param>
  public void SetTargetColor(Color32 newTargetColor, float time) {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }
    if(myRenderer) {
			if(time < 0.001f) {
				myRenderer.material.color = newTargetColor;
			} 
			else {
				// The start colour is read from the material at call time, so a new call continues
				// from whatever colour is currently shown.
				_startColor = (Color32)myRenderer.material.color;
				_targetColor = newTargetColor;
				_timeToChangeColor = time;
				_ttCC = 0.0f;
				changeColor = true;
			}
		}
  }

  /// <summary>
  /// Makes the object invisible.
  /// </summary>
  /// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void MakeInvisible(bool immediately) {
    if(myTransform == null) {
    	myTransform = transform;
    }
		if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }

    // Immediate hiding disables renderers and colliders on this object and its direct children
    // right away. It also sets invisible, so the next sleep hides them again.
    if(immediately) {
	    if(myRenderer) myRenderer.enabled = false;
	    invisible = true;
      Collider col = gameObject.GetComponent<Collider>();
      if(col != null) {
        col.enabled = false;
      }
      else {
        Collider2D polCol = gameObject.GetComponent<Collider2D>();
        if(polCol != null) {
          polCol.enabled = false;
        }
      }

	    if(transform.childCount > 0) {
				foreach(Transform child in transform) {
					Renderer temp = child.GetComponent<Renderer>();
	        if(temp) temp.enabled = false;
	      
		      Collider tempCol = child.GetComponent<Collider>();
		      if(tempCol != null) {
		        tempCol.enabled = false;
		      }
		      else {
		        Collider2D tempPolCol = child.GetComponent<Collider2D>();
		        if(tempPolCol != null) {
	            tempPolCol.enabled = false;
		        }
		      }
				}
			}
		}
    else {
    	// The deferred form only sets the flag. It takes effect when the component next goes to
    	// sleep.
    	invisible = true;
    }
  }

	/// <summary>
	/// Makes the object only invisible.
	/// </summary>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void MakeOnlyInvisible(bool immediately) {
    if(myTransform == null) {
    	myTransform = transform;
    }
		if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }
    if(immediately) {
			if(myRenderer) myRenderer.enabled = false;
      onlyInvisible = true;
    }
    else {
      onlyInvisible = true;
    }
  }

	/// <summary>
	/// Makes the object visible.
	/// </summary>
  public void MakeVisible() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }
    
    // Both hide flags are cleared so the next sleep does not hide the object again. Unlike the
    // sleep branch, colliders and child colliders are re-enabled here too.
    invisible = false;
    onlyInvisible = false;
    if(myRenderer && !myRenderer.enabled) {
			myRenderer.enabled = true;
		}
    
    Collider col = gameObject.GetComponent<Collider>();
    if(col != null) {
      col.enabled = true;
    }
    else {
      Collider2D polCol = gameObject.GetComponent<Collider2D>();
      if(polCol != null) {
        polCol.enabled = true;
      }
    }
    
    if(transform.childCount > 0) {
			foreach(Transform child in transform) {
				Renderer temp = child.GetComponent<Renderer>();
        if(temp) {
					temp.enabled = true;
				}
      
	      Collider tempCol = child.GetComponent<Collider>();
	      if(tempCol != null) {
	        tempCol.enabled = true;
	      }
	      else {
	        Collider2D tempPolCol = child.GetComponent<Collider2D>();
	        if(tempPolCol != null) {
            tempPolCol.enabled = true;
	        }
	      }
			}
		}
  }

	/// <summary>
	/// Makes the object only visible.
	/// </summary>
  public void MakeOnlyVisible() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }

    // Only the object's own renderer is restored. Colliders and children stay as they are.
    invisible = false;
    onlyInvisible = false;
    if(myRenderer && !myRenderer.enabled) {
			myRenderer.enabled = true;
		}
  }

	/// <summary>
	/// Starts the emitter.
	/// </summary>
	public void StartEmitter() {
		ParticleEmitter emitter =  GetComponent<ParticleEmitter>();
		if(emitter && !emitter.emit) {
      emitter.emit = true;
		}
	}

	/// <summary>
	/// Stops the emitter.
	/// </summary>
	public void StopEmitter() {
		ParticleEmitter emitter =  GetComponent<ParticleEmitter>();
		if(emitter && emitter.emit) {
      emitter.emit = false;
		}
	}

	/// <summary>
	/// Sets the camera's field of view.
	/// </summary>
	/// <param name="fovv">Fovv.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetFieldOfView(float fovv, bool immediately) {
    if(theCam == null) {
    	theCam = gameObject.GetComponent<Camera>();
    }
    // The camera is looked up on this GameObject on first use.
    if(immediately) {
      theCam.fieldOfView = fovv;
    }
    else {
      SetFieldOfView(fovv, Ttcfovs);
    }
  }

	/// <summary>
	/// Sets the camera's field of view.
	/// </summary>
	/// <param name="fovv">Fovv.</param>
	/// <param name="timeFOV">Time F ov.</param>
  public void SetFieldOfView(float fovv, float timeFOV) {
    if(theCam == null) {
    	theCam = gameObject.GetComponent<Camera>();
    }
    if(timeFOV < 0.001f) {
      theCam.fieldOfView = fovv;
    }
    else {
      _startFOV = theCam.fieldOfView;
      _targetFOV = fovv;
      _timeToChangeFOV = timeFOV;
      _ttcfov = 0.0f;
      fov = true;
    }
  }

	/// <summary>
	/// Sets the size of the camera's orthographic.
	/// </summary>
	/// <param name="tos">Tos.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void SetOrthographicSize(float tos, bool immediately) {
    if(theCam == null) {
    	theCam = gameObject.GetComponent<Camera>();
    }
    if(immediately) {
      theCam.orthographicSize = tos;
    }
    else {
      SetOrthographicSize(tos, Ttcos);
    }
  }

	/// <summary>
	/// Sets the size of the camera's orthographic.
	/// </summary>
	/// <param name="tos">Tos.</param>
	/// <param name="timeOS">Time O s.</param>
  public void SetOrthographicSize(float tos, float timeOS) {
    if(theCam == null) {
    	theCam = gameObject.GetComponent<Camera>();
    }
    if(timeOS < 0.001f) {
      theCam.orthographicSize = tos;
    }
    else {
      // Progress starts at 0 and advances by deltaTime / timeOS each frame. For example, Ttcos of
      // 2 s takes 2 seconds to complete.
      _startOS = theCam.orthographicSize;
      _targetOS = tos;
      _timeToChangeOS = timeOS;
      _ttcos = 0.0f;
      os = true;
    }
  }

  /// <summary>
  /// Aligns the text to the middle.
  /// </summary>
  /// <param name="theMesh">The mesh.</param>
  public void AlignTextMiddle(TextMesh theMesh) { 
  	textM = theMesh;
  	alignCenter = true; 
  }

  /// <summary>
  /// Aligns the text to the middle.
  /// </summary>
  /// <param name="theMesh">The mesh.</param>
  /// <param name="immediately">If set to <c>true</c> immediately.</param>
  public void AlignTextMiddle(TextMesh theMesh, bool immediately) {
    if(immediately) {
      theMesh.anchor = TextAnchor.MiddleCenter;
    }
    else {
      AlignTextMiddle(theMesh);
    }
  }

	/// <summary>
	/// Sets the destruct sequence.
	/// </summary>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
	public void SetDestructSequence(bool immediately) {
		SetDestructSequence(gameObject.name, immediately);
	}

	/// <summary>
	/// Sets the destruct sequence.
	/// </summary>
	/// <param name="nameOfDestroyableObject">Name of destroyable object.</param>
	/// <param name="immediately">If set to <c>true</c> immediately.</param>
	public void SetDestructSequence(string nameOfDestroyableObject, bool immediately) {
    // A null name throws here, before any lookup.
    if(nameOfDestroyableObject == null) { 
			throw new System.ArgumentNullException(nameString); 
		}
		if(immediately) {
			// GameObject.Find matches by name and returns only active objects. The deferred form
			// stores the name and destroys at the next sleep.
			Destroy(GameObject.Find(nameOfDestroyableObject));
		}
		else {
			myName = nameOfDestroyableObject;
			destruct = true;
		}
	}

	/// <summary>
	/// Sets the inform on finished.
	/// </summary>
	public void SetInformOnFinished() {
		informOnFinished = true;
	}

	/// <summary>
	/// Sets the inform of end of chain.
	/// </summary>
	public void SetInformOfEndOfChain() {
		informOfEndOfChain = true;
	}

	/// <summary>
	/// Unsuspend this instance.
	/// </summary>
  public void Unsuspend() {
    suspended = false;
		// Marks that Unsuspend has been called at least once.
		earlyBird = true;
  }

	/// <summary>
	/// Suspend this instance.
	/// </summary>
  public void Suspend() {
    suspended = true;
  }

	/// <summary>
	/// Gets the transform.
	/// </summary>
	/// <returns>The transform.</returns>
	public Transform GetTransform() {
		if(myTransform == null) {
			myTransform = transform;
		}
		return myTransform;
	}

  /// <summary>
  /// Gets the position.
  /// </summary>
  /// <returns>The position.</returns>
  public Vector3 GetPosition() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    return myTransform.position;
  }

	/// <summary>
	/// Gets the position for 2 dimensional stuff.
	/// </summary>
	/// <returns>The position2 d.</returns>
  public Vector3 GetPosition2D() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    // The z value is dropped: the Vector2 converts back to a Vector3 with z = 0.
    return new Vector2(myTransform.position.x, myTransform.position.y);
  }

	/// <summary>
	/// Gets the current speed.
	/// </summary>
	/// <returns>The current speed.</returns>
	public Vector3 GetCurrentSpeed() {
		if(myTransform == null) {
    	myTransform = transform;
    }
    
		Vector3 distance = new Vector3(_target.x - myTransform.position.x, _target.y - myTransform.position.y, _target.z - myTransform.position.z);
		float timeLeft = _timeToMove * (1.0f - _t);
		return distance/timeLeft;
	}

  /// <summary>
  /// Gets the size.
  /// </summary>
  /// <returns>The size.</returns>
  public Vector3 GetSize() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    return myTransform.localScale;
  }

  /// <summary>
  /// Gets the color.
  /// </summary>
  /// <returns>The color.</returns>
  public Color32 GetColor() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }
    if(myRenderer) {
       return myRenderer.material.color;
    }
    // With no renderer the result is transparent black, which cannot be told apart from a real
    // colour of (0,0,0,0).
    return new Color32(0, 0, 0, 0);
  }

  /// <summary>
  /// Gets the rotation.
  /// </summary>
  /// <returns>The rotation.</returns>
	public Quaternion GetRotation() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    return myTransform.rotation;    
  }

	/// <summary>
	/// Gets the cameras field of view.
	/// </summary>
	/// <returns>The field of view.</returns>
  public float GetFieldOfView() {
    if(theCam == null) {
    	theCam = gameObject.GetComponent<Camera>();
    }
    return theCam.fieldOfView;
  }

  /// <summary>
  /// Gets the camera's orthographic size.
  /// </summary>
  /// <returns>The orthographic size.</returns>
  public float GetOrthographicSize() {
    if(theCam == null) {
    	theCam = gameObject.GetComponent<Camera>();
    }
    return theCam.orthographicSize;
  }

  /// <summary>
  /// Gets the visibility.
  /// </summary>
  /// <returns><c>true</c>, if visible was gotten, <c>false</c> otherwise.</returns>
  public bool GetVisible() {
    if(myTransform == null) {
    	myTransform = transform;
    }
    if(myRenderer == null && myTransform) {
    	myRenderer = myTransform.GetComponent<Renderer>();
    }
    
    if(myRenderer) {
       // Reports the renderer state only. Objects without a renderer report as not visible.
       return myRenderer.enabled;
    }
    return false;
  }

	/// <summary>
	/// Gets the suspended.
	/// </summary>
	/// <returns><c>true</c>, if suspended was gotten, <c>false</c> otherwise.</returns>
  public bool GetSuspended() {
    return suspended;
  }
}
