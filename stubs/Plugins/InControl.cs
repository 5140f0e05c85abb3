// Stands in for InControl, the input library behind CustomController.playerInput. Written from
// what the game's scripts read: the kind of the last input (BindingSourceType), buttons (Take,
// Up, Down, Left, Right: pressed, just pressed, just released) and a two-axis stick (Move).
// No device is read here: the owner of the actions sets their state once a frame.
using UnityEngine;

namespace InControl
{
	public enum BindingSourceType { None, DeviceBindingSource, KeyBindingSource, MouseBindingSource }

	/// <summary>A button.</summary>
	public class PlayerAction
	{
		public bool IsPressed { get; private set; }
		public bool WasPressed { get; private set; }
		public bool WasReleased { get; private set; }

		/// <summary>Sets this frame's state; WasPressed/WasReleased tell the change since the last call.</summary>
		public void SetState(bool pressed)
		{
			WasPressed = pressed && !IsPressed;
			WasReleased = !pressed && IsPressed;
			IsPressed = pressed;
		}

		public static implicit operator bool(PlayerAction action) { return action != null && action.IsPressed; }
	}

	/// <summary>A stick: x to the right, y up, each in -1..1.</summary>
	public class PlayerTwoAxisAction
	{
		public Vector2 Value { get; set; }
		public float X { get { return Value.x; } }
		public float Y { get { return Value.y; } }
		public float Up { get { return Mathf.Max(0f, Value.y); } }
		public float Down { get { return Mathf.Max(0f, -Value.y); } }
		public float Right { get { return Mathf.Max(0f, Value.x); } }
		public float Left { get { return Mathf.Max(0f, -Value.x); } }
		public bool IsPressed { get { return Value.x != 0f || Value.y != 0f; } }
	}

	/// <summary>The base of a set of actions; it tells which kind of input came last.</summary>
	public class PlayerActionSet
	{
		public BindingSourceType LastInputType { get; set; }
	}
}
