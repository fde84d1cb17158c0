/// <summary>
/// The answer the user gave to a question.
/// </summary>
public enum ChoiceResult
{
	None,
	No,
	NoToAll,
	YesToAll,
	Yes,
	Ok,
	Ignore,
	Retry,
	Cancel
}
