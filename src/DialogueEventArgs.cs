/*
 * Event data carrying a speaker name, a talking flag and text.
 */
using System;

public class DialogueEventArgs : EventArgs
{
	public string Name;
	public bool Talking;
	public string Text;
}
