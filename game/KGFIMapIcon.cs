using UnityEngine;

/// <summary>
/// Our KGF interface for map icons.
/// </summary>
public interface KGFIMapIcon
{
	/// <summary>
	/// Gets the category.
	/// </summary>
	/// <returns>The category.</returns>
	string GetCategory();

	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <returns>The color.</returns>
	Color GetColor();

	/// <summary>
	/// Gets the arrow pointing to the direction.
	/// </summary>
	/// <returns>The arrow pointing to the icon.</returns>
	Texture2D GetTextureArrow();

	/// <summary>
	/// Gets the rotate.
	/// </summary>
	/// <returns><c>true</c>, if rotate was gotten, <c>false</c> otherwise.</returns>
	bool GetRotate();

	/// <summary>
	/// Gets the is visible.
	/// </summary>
	/// <returns><c>true</c>, if is visible was gotten, <c>false</c> otherwise.</returns>
	bool GetIsVisible();

	/// <summary>
	/// Gets the is arrow visible.
	/// </summary>
	/// <returns><c>true</c>, if is arrow visible was gotten, <c>false</c> otherwise.</returns>
	bool GetIsArrowVisible();

	/// <summary>
	/// Gets the transform.
	/// </summary>
	/// <returns>The transform.</returns>
	Transform GetTransform();

	/// <summary>
	/// Gets the name of the game object.
	/// </summary>
	/// <returns>The game object name.</returns>
	string GetGameObjectName();

	/// <summary>
	/// Gets the object which shall be displayed as icon.
	/// </summary>
	/// <returns>The representing icon.</returns>
	GameObject GetRepresentation();

	/// <summary>
	/// Gets a value indicating whether this instance should show tool tip.
	/// </summary>
	/// <returns><c>true</c> if this instance should show tool tip; otherwise, <c>false</c>.</returns>
	bool GetShowToolTip();

	/// <summary>
	/// Sets the show tool tip.
	/// </summary>
	/// <param name="theShowTooltip">If set to <c>true</c> [show tooltip].</param>
	void SetShowToolTip(bool theShowTooltip);

	/// <summary>
	/// Gets the tool tip text.
	/// </summary>
	/// <returns>The tool tip text.</returns>
	string GetToolTipText();

	/// <summary>
	/// Gets the scale of the icon
	/// </summary>
	/// <returns>the scale</returns>
	float GetIconScale();

	/// <summary>
	/// Gets a value indicating whether this instance should blink
	/// </summary>
	/// <returns><c>true</c> if this instance is blinking; otherwise, <c>false</c>.</returns>
	bool GetIsBlinking();

	/// <summary>
	/// Gets the depth value of the icon
	/// </summary>
	/// <returns>the depth</returns>
	int GetDepth();

	/// <summary>
	/// Sets the isBlinking value
	/// </summary>
	/// <param name="theActivate">If set to <c>true</c> [activate].</param>
	void SetIsBlinking(bool theActivate);

}
