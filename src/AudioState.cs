/// <summary>
/// On/off sound setting, saved in PlayerPrefs as its int: turnOn 0, turnOff 1.
/// </summary>
public enum AudioState {
	turnOn,
	turnOff
}
