// Stand-in for EasySDK's share: there is no share sheet here, so it prints what would be shared.
public static class EasySDK {
	public static void CallShare(string title, string text) {
		System.Console.WriteLine("share " + title + " | " + text);
	}
}
