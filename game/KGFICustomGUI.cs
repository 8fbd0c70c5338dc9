using UnityEngine;

/// <summary>
/// KGF our interface for our KGF SDK to implement our custom gui.
/// </summary>
public interface KGFICustomGUI
{
	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <returns>The name.</returns>
	string GetName();
	
	/// <summary>
	/// Gets the name of the header.
	/// </summary>
	/// <returns>The header name.</returns>
	string GetHeaderName();
	
	/// <summary>
	/// Gets the icon.
	/// </summary>
	/// <returns>The icon.</returns>
	Texture2D GetIcon();
	
	/// <summary>
	/// Render this instance.
	/// </summary>
	void Render();
}
