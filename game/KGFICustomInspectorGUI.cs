using UnityEngine;

/// <summary>
/// Kgf our interface for our KGF SDK to implement our custom inspector gui.
/// </summary>
public interface KGFICustomInspectorGUI
{
	/// <summary>
	/// Draws the inspector GUI.
	/// </summary>
	/// <param name="theObject">The object.</param>
	/// <param name="theIsPrefab">if set to <c>true</c> [the prefab].</param>
	void DrawInspectorGUI(object theObject, bool theIsPrefab);
}
