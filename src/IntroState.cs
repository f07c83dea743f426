/// <summary>
/// Intro scene steps; condition "1" selects st1 (value 0), and so on.
/// </summary>
public enum IntroState
{
	st1 = 0,
	st2 = 1,
	st3 = 2,
	st4 = 3
}
