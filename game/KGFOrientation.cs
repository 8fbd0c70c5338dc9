/// <summary>
/// Orientation types
/// </summary>
public enum KGFOrientation
{
	/// <summary>
	/// Layout axis.
	/// </summary>
	Horizontal,
	Vertical
}
