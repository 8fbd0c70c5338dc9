/// <summary>
/// Horizontal alignment types
/// </summary>
public enum KGFAlignmentHorizontal
{
	/// <summary>
	/// Horizontal placement within a container.
	/// </summary>
	Left,
	Middle,
	Right
}



/// <summary>
/// Vertical alignment types
/// </summary>
public enum KGFAlignmentVertical
{
	Top,
	Middle,
	Bottom
}
