/// <summary>
/// Told by MenuAlertsUI which button of an alert was pressed (button 1 or 2; 0 when a battle
/// result alert is closed).
/// </summary>
public interface MenuAlertsUIInterface {
	void RequestAlert(object myobject, int operationAlert, int button);
}
