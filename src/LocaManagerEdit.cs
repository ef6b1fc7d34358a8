/// <summary>
/// LocaManagerEdit: die Sprachen des Spiels.
/// </summary>
public class LocaManagerEdit
{
	/// <summary>
	/// None comes first, so it is the default value and has no path code.
	/// </summary>
	public enum Language { None, German, English, French, Russian, Spanish, Polish, Italian }
}
