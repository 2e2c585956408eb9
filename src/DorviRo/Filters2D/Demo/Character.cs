namespace DorviRo.Filters2D.Demo
{
	/// <summary>
	/// The demo's character: ACharacter on an object of its own.
	/// </summary>
	public class Character : ACharacter
	{
	}
}
