/// <summary>
/// Feedback words of a good win: sound names, shown with underscores as spaces.
/// </summary>
public static class Feedbacks
{
	public static string[] Get = { "nice_win", "great", "excellent", "awesome" };
}
