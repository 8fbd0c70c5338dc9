/// <summary>
/// Contract for a named GUI control that renders itself and reports whether it is visible.
/// </summary>
public interface KGFIControl
{
	void Render();
	string GetName();
	bool IsVisible();
}
