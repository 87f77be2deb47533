/*
 * Drives a screen-space speech bubble that follows a world sprite. setWorldTarget records the
 * sprite and an aim point on its bounds. Each Update fades the child images and the text up to
 * maxAlpha over NCGUI.speakFadeInRate seconds, then calls UpdatePosition. UpdatePosition projects
 * the aim point to the screen, keeps the bubble inside the screen, chooses and mirrors a nipple
 * object, narrows MaxWidth when the last wrapped line is short, and slides the nipples along rail
 * segments. With no target, or with isVoiceOver set, the bubble sits centred at 60% of screen
 * height and shows no nipple.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.UI;

public class NCGUISpeakBox : MonoBehaviour {


	public GameObject nippleBottomRight;
	public GameObject nippleBottomLeft;

	public GameObject nippleTopRight;
	public GameObject nippleTopLeft;

	public Text content;
	public Image background;
	public RectTransform BubbleRegion;

	SpriteRenderer talkerPoint;
	GameObject positioningNipple;

	Canvas myCanvas;

	float ClickGraceTime;

	public GameObject DoNotAlpha;

	public RectTransform MaxWidth;

	bool nippleDirOverridden;

	public float maxAlpha = 0.9f;
	public bool isVoiceOver;
	Camera theCamera;
	private static readonly Vector3 Vector3zero = new Vector3 (0,0,0);
	/// <summary>
	/// While true, Update skips the fade; UpdatePosition clears it once the bubble has settled,
	/// meaning it moves no more than 0.05 between calls while shifter is non-zero.
	/// </summary>
	private bool bSkipFirstUpdate = true;

	public string obName = string.Empty;
	Vector3 baseOffset = Vector3zero;
	
	// Use this for initialization
	void Start () {
		myCanvas = GetComponentInParent<Canvas>();

		theCamera = Camera.main;

		if (PersistentScript.NonLinearGammaPlatform && maxAlpha < 0.8f) {
			maxAlpha = 0.8f;
		}

		// levelCache is static, so resetting it makes the next swap check in UpdatePosition query
		// the loaded level again.
		levelCache = -1;

		// The first non-zero snapshot is kept; later restores undo the 0.8888 width shrinks that
		// UpdatePosition makes.
		if (MaxWidthSizeBackup == Vector2.zero) {
			MaxWidthSizeBackup = this.MaxWidth.sizeDelta;
		}

		else {
			this.MaxWidth.sizeDelta = MaxWidthSizeBackup;
		}
	}

	private Vector2 MaxWidthSizeBackup = Vector2.zero;
	
	void OnEnable() {

		// Every child image starts fully transparent so the fade in Update raises it from zero.
		foreach (Image cursor in GetComponentsInChildren<Image>()) {
			Color gneric = cursor.color;
			gneric.a = 0;
			cursor.color = gneric;
		}
		
		FadeIn = 0;
		// SetClicked ignores clicks during the first 0.2 seconds after enabling.
		ClickGraceTime = Time.timeSinceLevelLoad + 0.2f;
		
		bSkipFirstUpdate = true;
		bVFlip = false;
		shifter = Vector3zero;
		
		obName = string.Empty;
		
		baseOffset = Vector3zero;

		if (MaxWidthSizeBackup == Vector2.zero) {
			MaxWidthSizeBackup = this.MaxWidth.sizeDelta;
		}
		
		else {
			this.MaxWidth.sizeDelta = MaxWidthSizeBackup;
		}

		if (theCamera == null) {
			theCamera = Camera.main;
		}
		if (theCamera == null) {
			return;
		}

		levelCache = -1;

	}

	void OnLevelWasLoaded() {
		levelCache = -1;
	}
	
	internal void SetBaseOffset( Vector2 AdditionalXYOffset) {
		baseOffset = AdditionalXYOffset;
	}
	
	public void SetClicked() {
		// A click counts only after the grace time has passed and while the game is not paused
		// (timeScale above zero).
		if (ClickGraceTime < Time.timeSinceLevelLoad) {
			if (Time.timeScale > 0.0f) {
				bHasBeenClicked = true;
			}
		}
	}
	internal bool BeenClicked {
		get {
			return bHasBeenClicked;
		}
	}
	public void ClearHasBeenClicked() {
		bHasBeenClicked = false;
	}

	internal void Kill() {
		Destroy (this.gameObject);
	}

	public enum Side {Left, Right, Bottom};
	/// <summary>
	/// Bottom uses the same nipple and sign as Right. spriteWpointScale picks which horizontal side
	/// of the sprite setWorldTarget aims at, so this must run before setWorldTarget to take effect.
	/// Nothing in this class resets nippleDirOverridden, so once set, automatic mirroring stays
	/// off.
	/// </summary>
	internal void ConfigureNippleForDirection(NCGUISpeakBox.Side s, bool overridden = false) {
		ClearNipple();
		switch (s) {
		case Side.Right:
			nippleBottomRight.SetActive(true);
			positioningNipple = nippleBottomRight;
			spriteWpointScale = 1f;
			break;
		case Side.Left:
			nippleBottomLeft.SetActive(true);
			positioningNipple = nippleBottomLeft;
			spriteWpointScale = -1f;
			break;
		case Side.Bottom:
			nippleBottomRight.SetActive(true);
			positioningNipple = nippleBottomRight;
			spriteWpointScale = 1f;
			break;
		default:
			break;
		}
		if (overridden) {
			nippleDirOverridden = true;
		}
	}

	internal void ClearBackground() {
		if (background) {
			background.enabled = false;
		}
	}

	internal void ClearNipple() {
		nippleBottomLeft.SetActive(false);
		nippleTopLeft.SetActive(false);
		nippleTopRight.SetActive(false);
		nippleBottomRight.SetActive(false);
		positioningNipple = null;
	}

	internal void SetContent(string lineToDisplay) {
		if (!content) {
			return;
		}
		content.text = lineToDisplay;

		if (MaxWidthSizeBackup == Vector2.zero) {
			MaxWidthSizeBackup = this.MaxWidth.sizeDelta;
		}
		
		else {
			this.MaxWidth.sizeDelta = MaxWidthSizeBackup;
		}

		content.SetAllDirty();
		
	}

	internal void SetColour(Color col) {
		if (!content) {
			return;
		}
		col.a = FadeIn;
		content.color = col;
	}
	float FadeIn;
	bool bHasBeenClicked;
	void Update () {
		if (!bSkipFirstUpdate) {
			// FadeIn holds elapsed seconds. For example, with a rate of 0.5 and maxAlpha 0.9,
			// after 0.25 s fI is 0.5 and alpha is 0.45. Once FadeIn reaches the rate, this block
			// stops and alpha keeps its last value.
			if (FadeIn < NCGUI.speakFadeInRate) {
				FadeIn += Time.deltaTime;

				float fI = FadeIn / NCGUI.speakFadeInRate;
				if (fI > 1) {
					fI = 1;
				}

				{
					Image[] cursors = GetComponentsInChildren<Image>();
					for (int n = cursors.Length, i = 0; i < n; i++) {
						Image cursor = cursors [i];

						// DoNotAlpha keeps its own alpha.
						if (cursor != null && cursor.gameObject != DoNotAlpha) {
							Color gneric = cursor.color;
							gneric.a = fI * maxAlpha;
							cursor.color = gneric;
						}
					}
				}

				if (content) {
					Color gneric = content.color;
					gneric.a = fI * maxAlpha;
					content.color = gneric;
				}
			}
		}

		UpdatePosition ();
	}

	/// <summary>
	/// Counts each whitespace character that is followed by a letter, digit or punctuation mark,
	/// then adds one for the first word if the string is longer than two characters. For example,
	/// "hi there" gives 1 + 1 = 2, and "ab" gives 0.
	/// </summary>
	public static int CountWords(string s) {
		int c = 0;
		for (int i = 1; i < s.Length; i++) {
			if (char.IsWhiteSpace(s[i-1])) {
				if (char.IsLetterOrDigit(s[i]) || char.IsPunctuation(s[i])) {
					c++;
				}
			}
		}
		if (s.Length > 2) {
			c++;
		}
		return c;
	}

	/// <summary>
	/// Counts letters, digits and punctuation between whitespace runs. Other symbols are neither
	/// counted nor treated as breaks, so "go away!" gives 5.
	/// </summary>
	public static int LongestWord(string s) {
		int wordSize = 0;
		int max = 0;
		for (int i = 0; i < s.Length; i++) {
			if (char.IsWhiteSpace(s[i])) {
				if (wordSize > max) {
					max = wordSize;
				}
				wordSize = 0;
			}
			if (char.IsLetterOrDigit(s[i]) || char.IsPunctuation(s[i])) {
				wordSize++;
			}

		}
		if (wordSize > max) {
			max = wordSize;
		}

		return max;
	}


	public void UpdatePosition() {

		// The screen size is read once, on the first call, and kept afterwards.
		if (screenHeight < 0.1f) {
			screenHeight = Screen.height;
		}
		if (screenWidth < 0.1f) {
			screenWidth = Screen.width;
		}

		if (talkerPoint && !isVoiceOver) {

			if (theCamera == null) {
				theCamera = Camera.main;
			}
			if (theCamera == null) {
				return;
			}

			if (theCamera) {
				float BubbleHOffset = 0f;
				Vector3 talkerToScreen = theCamera.WorldToScreenPoint(talkerPoint.transform.position + localTargetOffset);
				talkerToScreen.z = 0f;

				Vector3 unalteredTransform = talkerToScreen;

				if (this.BubbleRegion && myCanvas) {

					{
						if ( shifter != Vector3zero) {
							talkerToScreen += shifter;
						}
					}
					// Shifts the bubble by the vector from the nipple's tip to BubbleRegion, so
					// the tip lands on the projected target. The tip is taken as 74 units below
					// the nipple, scaled by the canvas and the nipple's y scale.
					if (positioningNipple) {
						Vector3 npos = positioningNipple.transform.position;
						npos.y -= (74 * myCanvas.scaleFactor * positioningNipple.transform.localScale.y);
						
						talkerToScreen += (BubbleRegion.position - npos);
					}
					
					Vector3 halfbubbleR = Vector3zero;
					halfbubbleR.x = BubbleRegion.rect.width * myCanvas.scaleFactor * 0.5f;
					halfbubbleR.y = BubbleRegion.rect.height * myCanvas.scaleFactor * 0.5f;
					
					Vector3 halfscreenOffset = Vector3zero;
					
					// Pushes the bubble back on screen at the left and bottom. For example, a
					// target at x=30 with a half width of 100 gives TL.x=-70, so the bubble moves
					// right by 70.
					Vector3 proposedBubbleTL = talkerToScreen - halfbubbleR;
					if (proposedBubbleTL.x < 0) {
						halfscreenOffset += Vector3.right * -(proposedBubbleTL.x);
					}
					if (proposedBubbleTL.y < 0) {
						halfscreenOffset += Vector3.up * -(proposedBubbleTL.y);
					}
					talkerToScreen += halfscreenOffset;
					
					halfscreenOffset = Vector3zero;
					
					Vector3 proposedBubbleBR = talkerToScreen + halfbubbleR;
					float screenWidth = this.screenWidth;
					// The top and right are clamped the same way, with the top edge lowered by 5
					// pixels.
					float screenHeight = this.screenHeight - 5f;
					if (proposedBubbleBR.x > screenWidth) {
						halfscreenOffset -= Vector3.right * (proposedBubbleBR.x - screenWidth);
					}
					if (proposedBubbleBR.y > screenHeight) {
						halfscreenOffset -= Vector3.up * (proposedBubbleBR.y - screenHeight);
					}

					talkerToScreen += halfscreenOffset;
					
					// A negative value means the top edge pushed the bubble down; the nipple swap
					// below uses it.
					BubbleHOffset = halfscreenOffset.y;
					


					content.SetLayoutDirty();
				}
				
				
				{
					// from is how far clamping moved the bubble from the projected target. When
					// its x part outweighs delta's, the nipple is mirrored.
					Vector3 from = talkerToScreen - unalteredTransform;
					Vector3 delta = (talkerPoint.transform.position - unalteredTransform);
					
					if (!nippleDirOverridden) {
						if ((delta.x * delta.x) < (from.x * from.x)) {
							FlipNipple(true);
						}
						else {
							FlipNipple(false);
						}
					} else {
						FlipNipple(false);
					}
					
					{

						// Rebalances wrapped text. This applies only with more than six words,
						// more than seven characters per word on average, several lines and no
						// word of 17 or more characters. The earlier lines' lengths are averaged;
						// if the last line times 1.8 is still shorter, MaxWidth shrinks to 88.88%
						// and the call returns before moving the bubble. For example, lines of 40,
						// 40 and 10 characters give 18 < 40, so it shrinks.
						string text = content.text;
						int words = CountWords(text);
						if (words > 6) {
							if (text.Length > (7 * words)) {
								var s = text;
								var t = content.cachedTextGenerator;
								if (t != null) {
									if (t.lineCount > 1) {
										float totalCharSpareGap = 0;
										int bigWord = LongestWord(text);
										if (bigWord < 17) {
											for (int i = 0; i < t.lineCount; i++) {
												int startC = t.lines[i].startCharIdx;
												int endC = (s.Length-1);
												if (i < t.lineCount - 1) {
													endC = t.lines[i+1].startCharIdx;
												}
												if (t.lineCount-1 == i) {
													totalCharSpareGap = totalCharSpareGap/(t.lineCount - 1);
													float charsc = (float)(endC - startC);
													if (charsc * 1.8f < totalCharSpareGap) {
														var xtol = MaxWidth.sizeDelta;
														xtol.x = xtol.x * 0.8888f;
														MaxWidth.sizeDelta = xtol;
														return;
													}
												}
												else {
													totalCharSpareGap += (float)(endC - startC);
												}
											}
										}
									}
								}
							}
						}
					}
					
					transform.position = talkerToScreen;
					
					// Each nipple moves to the point on its rail segment closest to the target's
					// screen position.
					if (nippleRailF && nippleRailT) {
						Vector3 projectedPoint = closeOnFt(unalteredTransform, nippleRailF.position, nippleRailT.position);
						Vector3 tprojectedPoint = closeOnFt(unalteredTransform, nippleRailTopF.position, nippleRailTopT.position);
						if (nippleBottomLeft) {
							nippleBottomLeft.transform.position = projectedPoint;
						}
						if (nippleBottomRight) {
							nippleBottomRight.transform.position = projectedPoint;
						}
						if (nippleTopLeft) {
							nippleTopLeft.transform.position = tprojectedPoint;
						}
						if (nippleTopRight) {
							nippleTopRight.transform.position = tprojectedPoint;
						}
					}
					
					if (positioningNipple != null) {
						// if we overlap the object, swap the nipple
						if (positioningNipple != nippleBottomLeft || positioningNipple != nippleBottomRight || bVFlip || (BubbleHOffset < -50)) {
							
							// The alternative is the top counterpart of the current bottom nipple.
							GameObject alternativeNipple = nippleTopLeft;
							if (nippleBottomRight == positioningNipple) {
								alternativeNipple = nippleTopRight;
							}
							
							float activeDist = (positioningNipple.transform.position - unalteredTransform).magnitude;
							float candDist = (alternativeNipple.transform.position - unalteredTransform).magnitude;
							
							if (levelCache == -1) {
								levelCache = PersistentScript.GetLoadedLevel();
							}
							
							// An automatic swap happens only when the loaded level is 12 or 6;
							// ForceVFlip swaps in any level.
							bool offBottom = candDist < activeDist * 0.92f || (BubbleHOffset < -60);
							offBottom &= (levelCache == 12 || levelCache == 6);
							if (bVFlip || offBottom) {
								bVFlip = false;
								positioningNipple.SetActive(false);
								positioningNipple = alternativeNipple;
								positioningNipple.SetActive(true);
							}
							
							if (offBottom) {
								// Next call moves the bubble down by the sprite's vertical extent
								// times 75 and sideways depending on the top nipple. Returning
								// here leaves the fade held back.
								shifter.y = -(talkerPoint.bounds.extents.y * 75);
								if (positioningNipple == nippleTopLeft) {
									shifter.x = -45;
								}
								else if (positioningNipple == nippleTopRight) {
									shifter.x = 30;
								}
								return;
							}
							
						
						}
					}
					
					// While shifter still moves the bubble, the fade stays held back until two
					// consecutive positions are within 0.05.
					if (bSkipFirstUpdate) {
						if (shifter != Vector3zero) {
							if (Vector3.Distance(lastPos, transform.position) > 0.05f) {
								lastPos = transform.position;
								return;
							}
						}
						
						bSkipFirstUpdate = false;
						return;
					}
				}
			}
		}
		else {
			// Fallback placement: horizontally centred and at 60% of the current screen height.
			transform.position = ((screenWidth * Vector3.right) * 0.5f) + ( Screen.height * Vector3.up * 0.6f );

			if (positioningNipple) {
				positioningNipple.SetActive(false);
			}
			if (bSkipFirstUpdate) {
				if (shifter != Vector3zero) {
					if (Vector3.Distance(lastPos, transform.position) > 0.05f) {
						lastPos = transform.position;
						return;
					}
				}
				
				bSkipFirstUpdate = false;
				return;
			}
		}
		
		
		
		
		
		// Text disabled elsewhere is re-enabled at alpha 0, so it reappears only through the fade.
		if (content) {
			if (content.enabled != true) {
				content.enabled = true;
				content.SetLayoutDirty();
				Color cCol = content.color;
				cCol.a = 0;
				content.color = cCol;
			}
		}
	}

	internal void ForceVFlip() {
		bVFlip = true;
	}

	Vector3 shifter = Vector3zero;

	private Vector3 lastPos = Vector3zero;

	/// <summary>
	/// Returns the point on segment f→t closest to at, clamped to the ends. For example, f=(0,0),
	/// t=(10,0) and at=(4,5) give s=0.4, so the result is (4,0). A point behind f returns f, and
	/// one past t returns t.
	/// </summary>
	Vector3 closeOnFt(Vector3 at, Vector3 f, Vector3 t) {
		Vector3 deltaPath = t - f;
		Vector3 deltaPathDir = deltaPath.normalized;
		
		Vector3 fromfTo = at - f;
		
		Vector3 p = Vector3.Project(fromfTo, deltaPathDir);
		float s = 0;
		
		if ( Vector3.Dot(p.normalized, deltaPathDir) < 0) {
			s = 0;
		}
		else 
		if (p.sqrMagnitude > deltaPath.sqrMagnitude) {
			s = 1;
		} 
		else {
			s = p.magnitude / deltaPath.magnitude;
		}
		
		return (f + (deltaPath * s));
	}
	
	bool bNippleFlipped;
	private bool bVFlip;

	private float screenHeight = 0;
	private float screenWidth = 0;

	private static int levelCache = -1;

	/// <summary>
	/// bNippleFlipped records the current mirroring, so repeated calls with the same value do not
	/// toggle the x scale back.
	/// </summary>
	void FlipNipple( bool toFlip ) {
		if ((toFlip != bNippleFlipped) && positioningNipple) {
			Vector3 nppos = positioningNipple.transform.localScale;
			nppos.x = -nppos.x;
			positioningNipple.transform.localScale = nppos;
			bNippleFlipped = toFlip;
		}
	}
	
	internal void setName (string tn) {
		obName = tn;
	}
	
	float spriteWpointScale;
	float SampledSpriteW, SampledSpriteH;
	
	Vector3 localTargetOffset = Vector3zero;
	
	/// <summary>
	/// Stores the offset from the sprite's pivot to an aim point: the bounds centre plus
	/// spriteHpointScale vertical extents up and spriteWpointScale horizontal extents sideways,
	/// plus baseOffset. With the default height scale of 1, it aims at the top edge.
	/// setHeightScalePoint, multWidthScalePoint, SetBaseOffset and ConfigureNippleForDirection must
	/// come first.
	/// </summary>
	internal void setWorldTarget(SpriteRenderer fp) {
		talkerPoint = fp;
		SampledSpriteW = talkerPoint.bounds.extents.x;
		SampledSpriteH = talkerPoint.bounds.extents.y;
		localTargetOffset = talkerPoint.bounds.center + ( talkerPoint.transform.up * (SampledSpriteH * spriteHpointScale)) + ( talkerPoint.transform.right * (SampledSpriteW * spriteWpointScale) ) - talkerPoint.transform.position + baseOffset;
		
		// Places the bubble immediately by running UpdatePosition with the skip flag off, then
		// restores the flag so the fade still waits to settle.
		bool cache = bSkipFirstUpdate;
		bSkipFirstUpdate = false;
		UpdatePosition();
		bSkipFirstUpdate = cache;
	}
	
	float spriteHpointScale = 1f;
	public Transform nippleRailF;
	public Transform nippleRailT;

	public Transform nippleRailTopF;
	public Transform nippleRailTopT;
	
		
	public void setHeightScalePoint(float at) {
		spriteHpointScale = at;
	}
	
	internal void multWidthScalePoint(float at) {
		spriteWpointScale *= at;
	}

	/// <summary>
	/// Sets the local x of both bottom nipples. When the rails are assigned, UpdatePosition
	/// overwrites these positions.
	/// </summary>
	internal void FudgeNipples(float OffsetNippleBy) {
		if (nippleBottomLeft) {
			RectTransform nbl = nippleBottomLeft.GetComponent<RectTransform>();
			if (nbl) {
				Vector3 xpol = nbl.localPosition;
				xpol.x = OffsetNippleBy;
				nbl.localPosition = xpol;
			}
		}
		if (nippleBottomRight) {
			RectTransform nbr = nippleBottomRight.GetComponent<RectTransform>();
			if (nbr) {
				Vector3 xpol = nbr.localPosition;
				xpol.x = OffsetNippleBy;
				nbr.localPosition = xpol;
			}
		}
	}


	static readonly Dictionary<int, string> refactorExceptionStrings = new Dictionary<int, string> {
		{2, "bei einem Strandspaziergang"},
	};

}
