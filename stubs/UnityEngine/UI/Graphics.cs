// Stand-in for Unity's UI graphics (Graphic, Text, Image, RawImage) and Canvas: they keep their values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1f;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
}
