using UnityEngine;

/// <summary>
/// One lane of the Pizz'o'matic; new ingredients are only put on a lane while it is active.
/// </summary>
public class ConveyorMatematicas4b : MonoBehaviour {

	public bool isActive;

	public void ActivateWithDelay(float delay)
	{
		Invoke("Activate", delay);
	}

	void Activate()
	{
		isActive = true;
	}

	/// <summary>
	/// Also drops an activation still pending, so a completed lane stays off.
	/// </summary>
	public void Disable()
	{
		CancelInvoke("Activate");
		isActive = false;
	}
}
