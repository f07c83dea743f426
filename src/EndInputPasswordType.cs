/// <summary>
/// Result of entering the line password in LineGame_31_1.
/// </summary>
public enum EndInputPasswordType
{
	Success,
	Error
}
