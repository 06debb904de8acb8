/// <summary>
/// Log levels ordered from VERBOSE to ERROR, numbered 0 to 3.
/// </summary>
public enum GPLogLevel
{       
	VERBOSE,
	INFO,
	WARNING,
	ERROR,
}
