/// <summary>
/// How DCFileData.versionControl merges a newer body: DCDefault (0) and noControl keep the
/// current one, overwrite replaces it, append adds missing keys, update also removes deleted ones.
/// </summary>
public enum DCFileVersionControlType
{
	DCDefault,
	noControl,
	overwrite,
	append,
	update,
}
