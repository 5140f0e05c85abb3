using UnityEngine;

/// <summary>
/// A spawn point of Ingles2c (for a rock or an ant) and whether something already stands on it.
/// </summary>
public class PositionDataIngles2c
{
	public PositionDataIngles2c(bool state, Vector3 position)
	{
		this.state = state;
		this.position = position;
	}

	//**********
	// ATTRIBUTES
	//**********

	// true while the point is taken
	private bool state;

	private Vector3 position;

	//**********
	// GETTER AND SETTER
	//**********

	public bool getState()
	{
		return state;
	}

	public void setState(bool state)
	{
		this.state = state;
	}

	public Vector3 getPosition()
	{
		return position;
	}
}
