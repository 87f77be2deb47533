/*
 * Each frame this reads Nelly's position and, for the loaded level number, tests fixed rectangles
 * to decide whether she is in a shadow zone, in a no-shadow zone or on sand. On level 2 it also
 * decides whether the plank ladder and bridge draw in front of her. Entering or leaving a shadow
 * zone starts a fade of her material colour toward a per-level tint or back to white, and that
 * fade then advances a step every frame. The shadow object is switched off and on only when she
 * crosses a no-shadow boundary, and the sand state is read through the public getter.
 */
using System;
using UnityEngine;

/// <summary> Control script for Nelly's backend, not to be confused with NellyScript. </summary>
public class TheNellyScript : ObjectInteractive {

	/// <summary>
	/// Sorting layer names given to the ladder and bridge renderers on level 2, depending on where
	/// Nelly stands.
	/// </summary>
	private const string InFrontOfNelly = "InFrontOfNelly";
	private const string BehindNelly = "BehindNelly";
	/// <summary>
	/// Name passed to GameObject.Find for the shadow object. The lookup is repeated in Update while
	/// the reference is still null.
	/// </summary>
	private const string NellysShadow = "NellysShadow";

	/// <summary>
	/// True while the current fade targets the shadow tint. Update compares it with
	/// nellyInShadowZone so a fade starts only when she enters or leaves a zone.
	/// </summary>
	private bool nellyShadowed;
	private bool nellyInShadowZone;
	/// <summary>
	/// Tracks whether the shadow has been switched off, so SetActive runs only on transitions and
	/// not every frame.
	/// </summary>
	private bool nellysShadowDeactivated;
	private bool nellyInNoShadowZone;
	private GameObject shadow;
	private GameObject ladder;
	private GameObject bridge;
	private Renderer ladderRenderer;
	private Renderer bridgeRenderer;
	private int loadedLevel;
	private float xValueOfNelly;
	private float yValueOfNelly;
	private Transform nellyTrans;
	/// <summary>
	/// Tint used when a shadow fade starts. The level cases that have a shadow zone overwrite it
	/// every frame.
	/// </summary>
	private Color currentDesiredShadowValue = new Color(1f, 1f, 1f, 1f);
	private Renderer nellyRend;

	// used for lerping the color-values.
	private Color _startColor;
	private Color _targetColor;
	private float _timeToChangeColor;
	private bool changeColor;
	/// <summary>
	/// Lerp parameter for the fade, rising from 0 by deltaTime / _timeToChangeColor.
	/// </summary>
	private float _ttCC;
	private Material nellyMat;
	/// <summary>
	/// True while the ladder and bridge are on the InFrontOfNelly layer. It is set only once both
	/// objects were found, so a failed search is retried on the next frame.
	/// </summary>
	private bool resorted;
	private bool onSand;
	private bool onIce;

	void Start() {
		loadedLevel = PersistentScript.GetLoadedLevel();
		nellyTrans = transform;
		nellyRend = nellyTrans.GetComponent<Renderer>();
		// Renderer.material returns this renderer's own material instance, so tinting Nelly does
		// not change other objects that share the material.
		nellyMat = nellyRend.material;
		shadow = GameObject.Find(NellysShadow);
	}

	/// <summary> Checks whether Nelly is currently standing on ice. </summary>
	/// <returns> True, if Nelly is standing on ice. </returns>
	public bool NellyOnIce() {
		return onIce;
	}

	/// <summary> Checks whether Nelly is currently standing on sand. </summary>
	/// <returns> True, if Nelly is standing on haptic sand. </returns>
	public bool NellyOnSand() {
		return onSand;
	}

	void Update() {
		xValueOfNelly = nellyTrans.position.x;
		yValueOfNelly = nellyTrans.position.y;
		switch (loadedLevel) {
			case 2: {	// realtime shadow zone
				// Worked example: at (-10, 0.5) x lies between -14 and -8 and y between -0.097 and
				// 1.1, so she is shadowed.
				nellyInShadowZone = xValueOfNelly > -14 && xValueOfNelly < -8 && yValueOfNelly > -0.097f && yValueOfNelly < 1.1f;
				currentDesiredShadowValue = new Color(0.64f, 0.7f, 0.76f, 1f);
				var nellyInFrontOfBridge = xValueOfNelly > -6.7f && xValueOfNelly < -3.27f && yValueOfNelly > 0.02f && yValueOfNelly < 1;
				if (!resorted && nellyInFrontOfBridge) {
					if (ladder == null) {
						ladder = theCalls.GameObjectFind("PlankLadder");
					}
					if (bridge == null) {
						bridge = theCalls.GameObjectFind("PlankBridge");
					}
					if (ladder && bridge) {
						if (ladderRenderer == null) {
							ladderRenderer = ladder.GetComponent<Renderer>();
						}
						if (ladderRenderer) {
							ladderRenderer.sortingLayerName = InFrontOfNelly;
						}
						if (bridgeRenderer == null) {
							bridgeRenderer = bridge.GetComponent<Renderer>();
						}
						if (bridgeRenderer) {
							bridgeRenderer.sortingLayerName = InFrontOfNelly;
						}
						resorted = true;
					}
				} else if (resorted && !nellyInFrontOfBridge) {
					if (ladder == null) {
						ladder = theCalls.GameObjectFind("PlankLadder");
					}
					if (bridge == null) {
						bridge = theCalls.GameObjectFind("PlankBridge");
					}
					if (ladder && bridge) {
						if (ladderRenderer == null) {
							ladderRenderer = ladder.GetComponent<Renderer>();
						}
						if (ladderRenderer) {
							ladderRenderer.sortingLayerName = BehindNelly;
						}
						if (bridgeRenderer == null) {
							bridgeRenderer = bridge.GetComponent<Renderer>();
						}
						if (bridgeRenderer) {
							bridgeRenderer.sortingLayerName = BehindNelly;
						}
						resorted = false;
					}
				}
				// The shadow is cached once found, so switching it off later does not lose the
				// reference.
				if (!shadow) {
					shadow = GameObject.Find(NellysShadow);
				}
				if (shadow) {
					nellyInNoShadowZone = xValueOfNelly > -12.11184f && xValueOfNelly < -11.09f && yValueOfNelly > -5.319f && yValueOfNelly < -1.48f;
					if (nellyInNoShadowZone && !nellysShadowDeactivated) {
						nellysShadowDeactivated = true;
						shadow.SetActive(false);
					} else if (!nellyInNoShadowZone && nellysShadowDeactivated) {
						nellysShadowDeactivated = false;
						shadow.SetActive(true);
					}
				}
				onSand = xValueOfNelly < -12.1f && yValueOfNelly < -4.9f;
				break;
			}
			case 6: {	// forest spiral shadow zone
				nellyInShadowZone = yValueOfNelly > -1.09f && yValueOfNelly < 10f && xValueOfNelly > -2.6f && xValueOfNelly < 0.5f;
				currentDesiredShadowValue = new Color(0.7f, 0.7f, 0.7f, 1f);
				break;
			}			
			case 7: {	// packing seastar shadow + sand
				onSand = xValueOfNelly > -3f && xValueOfNelly < -1.6f;
				if (!shadow) {
					shadow = GameObject.Find(NellysShadow);
				}
				if (shadow) {
					nellyInNoShadowZone = xValueOfNelly > 2.538974f && yValueOfNelly > -4.549864f;
					if (nellyInNoShadowZone && !nellysShadowDeactivated) {
						nellysShadowDeactivated = true;
						shadow.SetActive(false);
					} else if (!nellyInNoShadowZone && nellysShadowDeactivated) {
						nellysShadowDeactivated = false;
						shadow.SetActive(true);
					}
				}
				break;
			}
			case 9: {	// ocean shadow
				// && binds tighter than ||, so this reads as (x > .347 && y > -4.114) || x < -13.
				nellyInShadowZone = xValueOfNelly > .347f && yValueOfNelly > -4.114f || xValueOfNelly < -13;
				currentDesiredShadowValue = new Color(0.8f, 0.8f, 0.8f, 1f);
				break;
			}			
			case 11: {	// european forest shadow
				nellyInShadowZone = xValueOfNelly > -6.678f && xValueOfNelly < -1.25f && yValueOfNelly > -3.15f && yValueOfNelly < -2.06f;
				// The three rectangles are tried in turn, and each later test runs only if the
				// earlier ones missed.
				if (!nellyInShadowZone) {
					nellyInShadowZone = xValueOfNelly > -7.6f && xValueOfNelly < -5f && yValueOfNelly > -6f && yValueOfNelly < -3f;
				}
				if (!nellyInShadowZone) {
					nellyInShadowZone = xValueOfNelly > 2.5f && xValueOfNelly < 3.2f && yValueOfNelly > -2f && yValueOfNelly < -1.1f;
				}
				currentDesiredShadowValue = new Color(0.85f, 0.85f, 0.85f, 1f);
				break;
			}
			case 12: {	// intro cut-sequence shadow
				if (!shadow) {
					shadow = GameObject.Find(NellysShadow);
				}
				if (shadow) {
					nellyInNoShadowZone = yValueOfNelly > 0f;
					if (nellyInNoShadowZone && !nellysShadowDeactivated) {
						nellysShadowDeactivated = true;
						shadow.SetActive(false);
					} else if (!nellyInNoShadowZone && nellysShadowDeactivated) {
						nellysShadowDeactivated = false;
						shadow.SetActive(true);
					}
				}
				break;
			}
			case 17: {	// mixed vertical lines + sideways shadow bridge
				// Because of precedence, any x below -8.7 counts, and so does the rectangle
				// between -4.48 and -2.6.
				nellyInShadowZone = xValueOfNelly < -8.7f || xValueOfNelly > -4.48 && xValueOfNelly < -2.6 && yValueOfNelly > -6.53f && yValueOfNelly < -4.81f;
				currentDesiredShadowValue = new Color(0.7f, 0.7f, 0.7f, 1f);
				// Unlike the other cases, this one does no lookup of its own and relies on the
				// reference set in Start.
				if (shadow) {
					nellyInNoShadowZone = xValueOfNelly > 1.897f && yValueOfNelly > -2.8f;
					if (nellyInNoShadowZone && !nellysShadowDeactivated) {
						nellysShadowDeactivated = true;
						shadow.SetActive(false);
					} else if (!nellyInNoShadowZone && nellysShadowDeactivated) {
						nellysShadowDeactivated = false;
						shadow.SetActive(true);
					}
				}
				break;
			}
			case 22: {	// desert discovery shadow & sand
				onSand = xValueOfNelly > -2.8f && xValueOfNelly < -1f;
				nellyInShadowZone = xValueOfNelly < -10;
				currentDesiredShadowValue = new Color(0.8f, 0.8f, 0.8f, 1f);
				if (!shadow) {
					shadow = GameObject.Find(NellysShadow);
				}
				if (shadow) {
					// This matches either the small rectangle or anywhere with x greater than
					// -0.8.
					nellyInNoShadowZone = xValueOfNelly > -4.452f && xValueOfNelly < -3.24f && yValueOfNelly > -3.57f && yValueOfNelly < -2.8f || xValueOfNelly > -0.8f;
					if (nellyInNoShadowZone && !nellysShadowDeactivated) {
						nellysShadowDeactivated = true;
						shadow.SetActive(false);
					} else if (!nellyInNoShadowZone && nellysShadowDeactivated) {
						nellysShadowDeactivated = false;
						shadow.SetActive(true);
					}
				}
				break;
			}
			case 33: {	// pyramid nelly shadow
				nellyInShadowZone = xValueOfNelly > 8f && yValueOfNelly < -3.1f;
				currentDesiredShadowValue = new Color(0.87890625f, 0.87890625f, 0.87890625f, 1f);
				break;
			}
		}

		if (!nellyShadowed && nellyInShadowZone) {
			_startColor = nellyMat.color;
			_targetColor = currentDesiredShadowValue;
			// A darker tint takes longer: a red value of 0.7 gives 0.3 seconds, and 0.8 gives 0.2
			// seconds.
			_timeToChangeColor = 1f - currentDesiredShadowValue.r;
			_ttCC = 0f;
			changeColor = true;
			// Setting this now stops the branch from restarting the fade while she stays in the
			// zone.
			nellyShadowed = true;
		} else if (nellyShadowed && !nellyInShadowZone) {
			_startColor = nellyMat.color;
			_targetColor = new Color(1f, 1f, 1f, 1f);
			// The duration comes from the current red value. If that value is already 1, the
			// duration is 0, the increment becomes infinite and the clamped Lerp jumps straight to
			// white.
			_timeToChangeColor = 1f - _startColor.r;
			_ttCC = 0f;
			changeColor = true;
			nellyShadowed = false;
		}

		if (changeColor) {
			nellyMat.color = Color.Lerp(_startColor, _targetColor, _ttCC);
			// Color.Lerp clamps t at 1, so once _ttCC reaches 1 the colour equals the target and
			// the fade ends on that frame.
			if (_ttCC >= 1f) {
				if (Math.Abs(_targetColor.r - nellyMat.color.r) < 0.05f) {
					changeColor = false;
				}
			}
			// The increment comes after the Lerp, so the first frame of a fade shows the start
			// colour at t = 0.
			_ttCC += Time.deltaTime / _timeToChangeColor;
		}
	}
}
