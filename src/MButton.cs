using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button of the 2-D kit: a click runs onClick with this button.
/// </summary>
public class MButton : MonoBehaviour, IPointerClickHandler
{
	public delegate void ClickDelegate(MButton button);

	public ClickDelegate onClick;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null)
			onClick(this);
	}
}
