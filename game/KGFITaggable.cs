/// <summary>
/// Our KGF interface for tagging objects.
/// </summary>
public interface KGFITaggable
{
	/// <summary>
	/// Gets the tags.
	/// </summary>
	/// <returns>The tags.</returns>
	string[] GetTags();
}
