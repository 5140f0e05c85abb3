/*
 * Sets an analog clock's hands from an "H:M" string by turning each hand clockwise about Z,
 * folding 24-hour values to 12-hour first.
 */
using UnityEngine;
using System;
public class ClockAnalogRobotito : MonoBehaviour
{
	const float hoursToDegrees = 360f / 12f;
	const float minutesToDegrees = 360f / 60f;
	const float secondsToDegrees = 360f / 60f;

	public GameObject hour;
	public GameObject minutes;

	public void UpdateClockAnalog(string answer)
	{
		var answerParts = answer.Split (':');
		var h = Convert.ToInt32(answerParts [0]);
		// 13 becomes 1, while 12 stays 12, a full 360-degree turn.
		if (h > 12) 
		{
			h -= 12;
		}
		hour.transform.localRotation = Quaternion.Euler(0f, 0f, h * -hoursToDegrees);
		minutes.transform.localRotation = Quaternion.Euler(0f, 0f, Convert.ToInt32(answerParts[1]) * -minutesToDegrees);
	}
}
