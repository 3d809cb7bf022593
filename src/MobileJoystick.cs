using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;


/// <summary>
/// Floating stick: a touch moves the background to that point, and the drag offset within
/// MovementRange goes to the virtual axes and onDragJoystick.
/// </summary>
public class MobileJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{	
	[System.Serializable]
	public class EventDataJoystick : UnityEvent<Vector2> { }
	
  	public enum AxisOption
	{
		Both, // Use both
		OnlyHorizontal, // Only horizontal
		OnlyVertical // Only vertical
	}
	public enum TypeJoystick
	{
		MOVING,
		ROTATION
	}
	public TypeJoystick typeJoystick;
	public Animator joyAnimator;

    public RectTransform trBackGround;
    public RectTransform trStick;
	public int MovementRange = 100;
	public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
	public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
	public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input

	Vector2 m_StartPos;
	bool m_UseX; // Toggle for using the x axis
	bool m_UseY; // Toggle for using the Y axis
	CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
	CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input

	bool isFirstTouch = false;
	public bool isDebugJoystick2_EditMode;
	public Vector3 delta;
    public EventDataJoystick onDragJoystick;
    [HideInInspector]
    public bool isMovingJoystick = false;
    void OnEnable()
	{
		// Only MOVING sticks register cross-platform axes. ROTATION sticks report only through
		// onDragJoystick.
		if (typeJoystick == TypeJoystick.MOVING)
		{
			CreateVirtualAxes();
		}
		else if (typeJoystick == TypeJoystick.ROTATION)
		{

		}
	}
	void Start()
    {
        m_StartPos = trStick.position;
		joyAnimator.SetBool("IsActiveJoy", true);
	}

	void UpdateVirtualAxes(Vector2 value)
	{
		// Scaled to -1..1 per axis. A drag 50 right with range 100 gives the horizontal axis 0.5,
		// while delta.x itself stays -0.5.
		delta = m_StartPos - value;
		delta.y = -delta.y;
		delta /= MovementRange;
        if (typeJoystick == TypeJoystick.MOVING)
        {
            if (m_UseX)
            {
                m_HorizontalVirtualAxis.Update(-delta.x);
            }

            if (m_UseY)
            {
                m_VerticalVirtualAxis.Update(delta.y);
            }
        }
        onDragJoystick.Invoke(delta);
	}

	void CreateVirtualAxes()
	{
		  //Set which axes are going to be used
		m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
		m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);
		 // Create new virtual axes
		if (m_UseX)
		{
			m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
			CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
		}
		if (m_UseY)
		{
			m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
			CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
		}
	}


	public void OnDrag(PointerEventData data)
    {
        isMovingJoystick = true;
        // Keeps the stick on the drag direction but no further than MovementRange from the centre.
        Ray2D ray = new Ray2D(m_StartPos, data.position - m_StartPos);
        float dist = Vector2.Distance(m_StartPos, data.position);
        if (dist > MovementRange)
        {
            dist = MovementRange;
        }
        trStick.position = ray.GetPoint(dist);

        UpdateVirtualAxes(trStick.position);
    }


	public void OnPointerUp(PointerEventData data)
	{
        isMovingJoystick = false;
        trStick.position = m_StartPos;
		// Sends a zero offset so the axes and listeners return to rest.
		UpdateVirtualAxes(m_StartPos);
		trStick.position = m_StartPos;
        joyAnimator.SetBool("IsActiveJoy", false);
    }

	public void OnPointerDown(PointerEventData data)
    {
        if (!isFirstTouch)
        {
            isFirstTouch = true;
            m_StartPos = trStick.position;
        }
        // The touch point becomes the new centre for the drags that follow.
        trStick.position = data.position;
        trBackGround.position = data.position;
        m_StartPos = data.position;

        joyAnimator.SetBool("IsActiveJoy", true);
        isMovingJoystick = true;
    }

	void OnDisable()
	{
		// Removes the axes registered in OnEnable so that re-enabling can register the same names
		// again.
		if (typeJoystick == TypeJoystick.MOVING)
		{
			if (m_UseX)
			{
				m_HorizontalVirtualAxis.Remove();
			}
			if (m_UseY)
			{
				m_VerticalVirtualAxis.Remove();
			}
   		}
    }
}
