/// <summary>
/// CData: globaler Zugriff auf den Upsight-Manager.
/// </summary>
public static class CData
{
	/// <summary>
	/// Null until AAAUpsightManager.Awake has run.
	/// </summary>
	public static AAAUpsightManager upsightManager;
}
