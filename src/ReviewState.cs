/// <summary>
/// Review flag, saved in PlayerPrefs as its int: Off 0, On 1.
/// </summary>
public enum ReviewState {
	Off,
	On
}
