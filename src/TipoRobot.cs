/// <summary>
/// Kind of answer robot: digital or analogue clock, leaning down or up; NuevoRobotMatematicas2 builds
/// the robot from the prefab of this kind.
/// </summary>
public enum TipoRobot {DigitalAbajo, DigitalArriba, AnalogicoAbajo, AnalogicoArriba}
