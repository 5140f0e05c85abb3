/// <summary>
/// Analog clock of a robot: sets its hands to an "h:m" time, as ClockAnalogRobotito does.
/// </summary>
public class ClockAnalog : ClockAnalogRobotito {

	public void ActualizarReloj(string answer) {
		UpdateClockAnalog(answer);
	}
}
