/// <summary>
/// Kind of a message shown to the user.
/// </summary>
public enum MessageKind
{
	Progress,
	Warning,
	Error,
	Question,
	Info,
	bai
}
