/*
 * Base class for inventory items that supplies cursor and glow textures and the object's sprite.
 * By default it answers examine and item-use with one of five random lines through QDisplayString.
 */
using UnityEngine;

public class GeneralInventoryScript : ObjectInteractive 
{
	public Texture2D TheCursorTexture;
	public Texture2D TheGlowTexture;

	public Texture2D GetCursor()
	{
		return TheCursorTexture;
	}

	public Texture2D GetGlow()
	{
		return TheGlowTexture;
	}

	public Sprite GetTexture()
	{
		SpriteRenderer theSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		if (theSpriteRenderer)
		{
			return theSpriteRenderer.sprite;
		}

		// Returns null when the object has no SpriteRenderer.
		return null;
	}

	public virtual void Examine()
	{
		// The integer Random.Range excludes its upper bound, so the result is 1 to 5 and each line
		// has a one-in-five chance.
		int theTempInt = Random.Range(1, 6);

		if (theTempInt == 1) { QDisplayString(4635); }
		else if (theTempInt == 2) { QDisplayString(4636); } 
		else if (theTempInt == 3) { QDisplayString(2498); }
		else if (theTempInt == 4) { QDisplayString(4637); }
		else { QDisplayString(4638); }
	}

	/// <summary>
	/// Does nothing by default; subclasses override it.
	/// </summary>
	public virtual void Interact()
	{

	}

	public virtual void InteractInventory(string activeInventory)
	{
		int theTempInt = Random.Range(1, 6);
		
		if (theTempInt == 1) { QDisplayString(4635); }
		else if (theTempInt == 2) { QDisplayString(4636); } 
		else if (theTempInt == 3) { QDisplayString(2498); }
		else if (theTempInt == 4) { QDisplayString(4637); }
		else { QDisplayString(4638); }
	}
}
