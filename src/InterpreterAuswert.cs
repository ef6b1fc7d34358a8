public partial class Interpreter
{
	/// <summary>
	/// auswert: wertet die Bedingung eines "if(...)" aus (ohne Leerzeichen, über undOder).
	/// </summary>
	public virtual bool auswert(string para)
	{
		// Spaces are removed first, so undOder only ever sees conditions without spaces.
		return undOder(para.Replace(" ", ""));
	}
}
