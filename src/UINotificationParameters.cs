/*
 * Bundles a notification's size, screen anchor and entry animation, with presets for each anchor
 * and size. Small presets are 400 by 100 and big ones 400 by 200. Top presets slide in from the
 * top, bottom ones from the bottom, and middle ones use no animation.
 */
using UnityEngine;

public class UINotificationParameters
{
	public enum NotificationAchor
	{
		TOP,
		MIDDLE,
		BOTTOM
	}

	public enum AnimationType
	{
		NONE,
		FROMTOP,
		FROMLEFT,
		FROMRIGHT,
		FROMBOTTOM,
		ALPHA
	}

	public NotificationAchor anchoredTo;

	public AnimationType startAnim;

	public Vector2 size;

	/// <summary>
	/// Each preset getter builds a new object, so changing a returned preset does not affect later
	/// calls.
	/// </summary>
	public static UINotificationParameters TopSmall
	{
		get
		{
			return new UINotificationParameters(new Vector2(400f, 100f), UINotificationParameters.NotificationAchor.TOP, UINotificationParameters.AnimationType.FROMTOP);
		}
	}

	public static UINotificationParameters TopBig
	{
		get
		{
			return new UINotificationParameters(new Vector2(400f, 200f), UINotificationParameters.NotificationAchor.TOP, UINotificationParameters.AnimationType.FROMTOP);
		}
	}

	public static UINotificationParameters BottomSmall
	{
		get
		{
			return new UINotificationParameters(new Vector2(400f, 100f), UINotificationParameters.NotificationAchor.BOTTOM, UINotificationParameters.AnimationType.FROMBOTTOM);
		}
	}

	public static UINotificationParameters BottomBig
	{
		get
		{
			return new UINotificationParameters(new Vector2(400f, 200f), UINotificationParameters.NotificationAchor.BOTTOM, UINotificationParameters.AnimationType.FROMBOTTOM);
		}
	}

	public static UINotificationParameters MiddleSmall
	{
		get
		{
			return new UINotificationParameters(new Vector2(400f, 100f), UINotificationParameters.NotificationAchor.MIDDLE, UINotificationParameters.AnimationType.NONE);
		}
	}

	public static UINotificationParameters MiddleBig
	{
		get
		{
			return new UINotificationParameters(new Vector2(400f, 200f), UINotificationParameters.NotificationAchor.MIDDLE, UINotificationParameters.AnimationType.NONE);
		}
	}

	/// <summary>
	/// All three fields stay public, so callers can still change size, anchor or animation after
	/// construction.
	/// </summary>
	public UINotificationParameters(Vector2 size, UINotificationParameters.NotificationAchor anchoredTo, UINotificationParameters.AnimationType startAnim)
	{
		this.size = size;
		this.anchoredTo = anchoredTo;
		this.startAnim = startAnim;
	}
}
