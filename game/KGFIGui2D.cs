/*
 * Contract for a 2D GUI element that renders itself and reports an integer layer.
 */
using UnityEngine;

public interface KGFIGui2D
{

	void RenderGUI();
	int GetLayer();
}
