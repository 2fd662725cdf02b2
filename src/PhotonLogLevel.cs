/// <summary>
/// Used to define the level of logging output created by the PUN classes.
/// </summary>
public enum PhotonLogLevel
{
	/// <summary>Show only errors.</summary>
	ErrorsOnly,
	/// <summary>Logs some of the workflow, calls and results.</summary>
	Informational,
	/// <summary>Every available log call gets into the console/log.</summary>
	Full
}
