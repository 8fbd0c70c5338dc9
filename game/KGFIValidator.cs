/// <summary>
/// Our KGF interface for validation.
/// </summary>
public interface KGFIValidator
{
	/// <summary>
	/// Validate this instance.
	/// </summary>
	KGFMessageList Validate();
}
