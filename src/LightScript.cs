/*
 * Eases a Unity Light's intensity and spot angle toward requested targets over time, and can also
 * pulse the intensity between 0 and 2 or hold a visibility flag. Public setters only record start,
 * target and duration and raise flags. Update, while not suspended, moves the values each frame
 * with SmoothStep and clears each flag once its target is reached. When no flag is left, Update
 * applies the visibility flag and suspends itself, so callers must Unsuspend before animated
 * setters or TurnOffLight/TurnOnLight show. Every public method fetches the Light again if the
 * cached reference is null.
 */
using System;
using UnityEngine;

public class LightScript : MonoBehaviour
{
    private float _startIntensity;
    private float _startAngle;
    private float _targetIntensity;
    private float _targetAngle;
    /// <summary>
    /// Normalized progress for the intensity and angle eases; Update adds deltaTime divided by the
    /// duration each frame, so a 0.5 s change at 60 fps adds about 0.033 per frame.
    /// </summary>
    private float _tL;
    private float _tA;

    /// <summary>
    /// Default durations in seconds, used by the overloads that take no time argument.
    /// </summary>
    private const float Ttl = 0.5f;
    private const float Tta = 0.5f;

    /// <summary>
    /// Current durations, which are also the divisors for _tL and _tA; they are only given values
    /// of 0.001 or more before Update divides by them.
    /// </summary>
    private float _timeToChangeIntensity;
    private float _timeToChangeAngle;

    /// <summary>
    /// StandardBrightness falls back to the light's own intensity in Awake when it is left at 0.01
    /// or below. LinearBrightness and LinearRange replace the light's values only when
    /// PersistentScript.NonLinearGammaPlatform is true, and only when they are above 0.01.
    /// </summary>
    public float StandardBrightness;
    public float LinearBrightness;
    public float LinearRange;

    public bool OnlyEnableOnLinear;

    /// <summary>
    /// Flags read by Update: changeIntensity takes precedence over pulse, and changeAngle runs
    /// alongside either.
    /// </summary>
    private bool changeIntensity;
    private bool changeAngle;
    /// <summary>
    /// invisible is the requested state, copied to Light.enabled by Update. checkedInvisibility
    /// marks that copy as done since the last setter call, so it happens once per run.
    /// </summary>
    private bool invisible;
    private bool pulse;
    private bool checkedInvisibility;

    /// <summary>
    /// Starts true, so Update does nothing until Unsuspend is called.
    /// </summary>
    private bool suspended = true;

    private Light myLight;

    /// <summary>
    /// Sets the default intensity duration and captures brightness before any setter runs. For
    /// example, with LinearBrightness 1.5 on a non-linear gamma platform, both the intensity and
    /// StandardBrightness become 1.5 whatever the scene value was.
    /// </summary>
    void Awake()
    {
        _timeToChangeIntensity = Ttl;
        myLight = GetComponent<Light>();
        if (myLight && StandardBrightness <= 0.01f) {
            StandardBrightness = myLight.intensity;
        }
        if (PersistentScript.NonLinearGammaPlatform && myLight) {
            if (LinearBrightness > 0.01f) {
                myLight.intensity = LinearBrightness;
                StandardBrightness = myLight.intensity;
            }
            if (LinearRange > 0.01f) {
                myLight.range = LinearRange;
            }
        }
    }

    void Update()
    {
        if (!suspended) {
            if (changeIntensity || changeAngle || pulse) {
                // The first animated frame after any setter brings Light.enabled in line with the
                // invisible flag.
                if (!checkedInvisibility) {
                    if (myLight == null) {
                        myLight = GetComponent<Light>();
                    }
                    if (invisible && myLight.enabled) {
                        myLight.enabled = false;
                    }
                    else if (!invisible && !myLight.enabled) {
                        myLight.enabled = true;
                    }
                    checkedInvisibility = true;
                }
                if (changeIntensity) {
                    // SmoothStep eases _tL, clamped to 0..1, so the change starts and ends slowly.
                    // For example, going from 0 to 2, the intensity is 1 when _tL is 0.5.
                    myLight.intensity = Mathf.Lerp(_startIntensity, _targetIntensity, Mathf.SmoothStep(0.0f, 1.0f, _tL));
                    // Finishing needs _tL to reach the duration value and the intensity to be
                    // within 0.001 of the target. SmoothStep clamps at 1, so any extra frames
                    // simply hold the target.
                    if (_tL >= _timeToChangeIntensity && Math.Abs(myLight.intensity - _targetIntensity) < 0.001) {
                        changeIntensity = false;
                    }
                    _tL += Time.deltaTime / _timeToChangeIntensity;
                }
                else if (pulse) {
                    myLight.intensity = Mathf.Lerp(_startIntensity, _targetIntensity, Mathf.SmoothStep(0.0f, 1.0f, _tL));
                    if (_tL >= _timeToChangeIntensity && Math.Abs(myLight.intensity - _targetIntensity) < 0.001) {
                        // At a peak near 2 the next leg fades to 0 over 1 s; at a trough near 0 it
                        // rises to 2 over 1 s. After SetPulse the cycle is 0→2 in 2 s, then 2→0
                        // and 0→2 at 1 s each, until StopPulse is called.
                        if (myLight.intensity >= 1.9f) {
                            _targetIntensity = 0.0f;
                            _startIntensity = myLight.intensity;
                            _timeToChangeIntensity = 1.0f;
                            _tL = 0.0f;
                        }
                        else if (myLight.intensity <= 0.1f) {
                            _targetIntensity = 2.0f;
                            _startIntensity = myLight.intensity;
                            _timeToChangeIntensity = 1.0f;
                            _tL = 0.0f;
                        }
                    }
                    _tL += Time.deltaTime / _timeToChangeIntensity;
                }

                // The angle eases on its own clock _tA, independently of intensity, with the same
                // finishing rule.
                if (changeAngle) {
                    myLight.spotAngle = Mathf.Lerp(_startAngle, _targetAngle, Mathf.SmoothStep(0.0f, 1.0f, _tA));
                    if (_tA >= _timeToChangeAngle && Math.Abs(myLight.spotAngle - _targetAngle) < 0.001) { 
                        changeAngle = false;
                    }
                    _tA += Time.deltaTime / _timeToChangeAngle;
                }
            }
            else {
                // With nothing left to animate, Update suspends itself, applies the visibility
                // flag once and resets checkedInvisibility. Any later setter needs Unsuspend
                // before it takes effect.
                suspended = true;
                if (invisible && myLight.enabled) {
                    myLight.enabled = false;
                }
                else if (!invisible && !myLight.enabled) {
                    myLight.enabled = true;
                }
                checkedInvisibility = false;
            }
        }
    }

    /// <summary>
    /// Animates to i over the default 0.5 s.
    /// </summary>
    public void SetLightIntensity(float i) //sets the inputted value over the default fader time
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        SetLightIntensity(i, Ttl);
    }

    /// <summary>
    /// With immediately set, the intensity is written at once, bypassing Update and any suspension;
    /// otherwise it animates over 0.5 s.
    /// </summary>
    public void SetLightIntensity(float i, bool immediately)
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        if (!immediately) {
            SetLightIntensity(i, Ttl);
        }
        else {
            myLight.intensity = i;
        }
    }

    public void SetLightIntensity(float i, float time) //sets the inputted value over the specified time
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        //if time is close to 0, then the intensity is simply set to & stays at the inputted level
        if (time < 0.001f) {
            myLight.intensity = i;
        }

        else {
            //otherwise, we set flags for our script to change the light to the target
            //over time
            _startIntensity = myLight.intensity; //record start
            // If the light is idle and already within 0.001 of i, nothing happens. If a change is
            // already running, it is retargeted and restarts from the current intensity with t at
            // 0.
            if (changeIntensity || Math.Abs(_startIntensity - i) >= 0.001) {
                _targetIntensity = i; //record target
                _tL = 0.0f; //reset t counter
                _timeToChangeIntensity = time; //record target time
                changeIntensity = true; //set flag      
            }
        }
    }

    /// <summary>
    /// Writes spotAngle directly, so the change shows even while suspended.
    /// </summary>
    public void SetAngle(float angle) //change the angle immediately
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        myLight.spotAngle = angle;
    }

    public void SetAngle(float angle, bool immediately) //change the angle immediately or over default time
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        if (immediately) {
            myLight.spotAngle = angle;
        }
        else {
            SetAngle(angle, Tta);
        }
    }

    public void SetAngle(float angle, float time) //change the angle over the specified time
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        //if time is close to 0, then the angle is simply set to & stays at the inputted value
        if (time < 0.001f) {
            myLight.spotAngle = angle;
        }

        else {
            //otherwise, we set flags for our script to change the angle to the target
            //over time
            _startAngle = myLight.spotAngle; //record start
            // Same start rule as intensity: nothing happens when idle and already within 0.001;
            // otherwise the ease restarts from the current angle.
            if (changeAngle || Math.Abs(_startAngle - angle) >= 0.001) {
                _targetAngle = angle; //record target
                _tA = 0.0f; //reset t counter
                _timeToChangeAngle = time; //record target time
                changeAngle = true; //set flag      
            }
        }
    }

    /// <summary>
    /// Starts a pulse from 0 toward 2 over 2 s. It only advances while unsuspended and while no
    /// changeIntensity animation is active.
    /// </summary>
    public void SetPulse() {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        pulse = true;
        myLight.intensity = 0.0f;
        _tL = 0.0f;
        _startIntensity = 0.0f;
        _targetIntensity = 2.0f;
        _timeToChangeIntensity = 2.0f;
    }

    /// <summary>
    /// Ends the pulse and sets the intensity to 0 at once. If the script is unsuspended and nothing
    /// else is animating, the next Update suspends it.
    /// </summary>
    public void StopPulse() {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        pulse = false;
        myLight.intensity = 0.0f;
    }

    /// <summary>
    /// Quality level 2 gets hard shadows and any higher level gets soft shadows; below 2 the shadow
    /// mode is left unchanged.
    /// </summary>
    public void TurnOnShadows() {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        if (QualitySettings.GetQualityLevel() == 2) {
            myLight.shadows = LightShadows.Hard;
        }
        else if (QualitySettings.GetQualityLevel() > 2) {
            myLight.shadows = LightShadows.Soft;
        }
    }

    /// <summary>
    /// Clears shadows only at quality level 2 or above; below that the mode is left as it is.
    /// </summary>
    public void TurnOffShadows() {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        if (QualitySettings.GetQualityLevel() >= 2) {
            myLight.shadows = LightShadows.None;
        }
    }

    public void TurnOffLight()
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        // Only sets flags; it takes effect in Update, and only while unsuspended.
        checkedInvisibility = false;
        invisible = true;
    }

    /// <summary>
    /// Only records visibility; as with TurnOffLight, Update applies it.
    /// </summary>
    public void TurnOnLight()
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        invisible = false;
    }

    /// <summary>
    /// Lets Update run again; clearing checkedInvisibility makes it reapply the visibility flag.
    /// </summary>
    public void Unsuspend() {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        checkedInvisibility = false;
        suspended = false;
    }

    /// <summary>
    /// Freezes any running animation where it stands. Flags and progress are kept, so Unsuspend
    /// resumes from the same point.
    /// </summary>
    public void Suspend() {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        suspended = true;
        checkedInvisibility = false;
    }

    public float GetIntensity()
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        return myLight.intensity;
    }

    /// <summary>
    /// Returns true for either hard or soft shadows.
    /// </summary>
    public bool GetShadows() 
    {
        if (myLight == null) {
            myLight = GetComponent<Light>();
        }
        if (myLight.shadows == LightShadows.None) {
            return false;
        }
        else {
            return true;
        }
    }
}
