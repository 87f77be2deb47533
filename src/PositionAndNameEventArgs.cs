/*
 * Event data bundling touch, key, mouse and gamepad input details with a name and boolean flags.
 */
using System;
using UnityEngine;

/// <summary>
/// Position and name event arguments.
/// </summary>
public class PositionAndNameEventArgs : EventArgs
{
    public string Name;
	public bool ButtonPressed;
	public bool RightClick;
	public Touch TheTouch;
	public bool KeyPressed;
	public KeyCode PressedKey;
	public bool SomethingHappened;
    public bool ContinuousCoordinates;
    /// <summary>
    /// Starts at Vector3.zero until a sender assigns it.
    /// </summary>
    public Vector3 MouseCoordinates = Vector3.zero;
	public bool ByGamePad;
}
