// Stand-in for the Unity engine: the UI graphics (Graphic, Text, Image, RawImage), which hold what they would show and draw nothing (not Unity's code).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		internal RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void SetAllDirty() { }
		public virtual void SetLayoutDirty() { }
		// A fade of the drawn colour: nothing is drawn, so there is nothing to fade.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string shown = "";
		public virtual string text { get { return shown; } set { shown = value ?? ""; } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public int resizeTextMaxSize { get; set; } = 40;
		// Lines are laid out when text is drawn; nothing is drawn here, so the generator holds no lines.
		public TextGenerator cachedTextGenerator { get; } = new TextGenerator();
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		float fill = 1f;
		public bool fillClockwise { get; set; } = true;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}
}
