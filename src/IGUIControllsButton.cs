using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A HUD touch button. _isPressed follows the finger; while enabled a press fires on and puts the
/// button in Pressed, a release fires off.
/// </summary>
public class IGUIControllsButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public enum State
	{
		Normal,
		Disabled,
		Pressed
	}

	public System.Action on;
	public System.Action off;
	public State state;
	public bool _enabled = true;
	public bool _isPressed;

	public void OnPointerDown(PointerEventData eventData)
	{
		_isPressed = true;
		if (_enabled)
			onPress();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		_isPressed = false;
		if (!_enabled)
			return;
		state = State.Normal;
		if (off != null)
			off();
	}

	public void onPress()
	{
		state = State.Pressed;
		if (on != null)
			on();
	}

	public void EnableBtn()
	{
		_enabled = true;
		state = State.Normal;
	}

	public void DisableBtn()
	{
		_enabled = false;
		state = State.Disabled;
	}
}
