namespace AnimationOrTween
{
	/// <summary>
	/// Interaction states that will cause a tween animation to play.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Triggers marked "+ collider" need a collider on the object to receive the event. The
		/// True and False variants fire only on that one state.
		/// </summary>
		OnClick,		// OnClick + collider
		OnHover,		// OnHover + collider
		OnPress,		// OnPress + collider
		OnHoverTrue,	// OnHover(true) unconditional
		OnHoverFalse,	// OnHover(false) unconditional
		OnPressTrue,	// OnPress(true) unconditional
		OnPressFalse,	// OnPress(false) unconditional
		OnActivate,		// OnActivate(true) + collider
		OnActivateTrue,	// OnActivate(true)
		OnActivateFalse,// OnActivate(false)
		OnDoubleClick,	// OnDoubleClick + collider
		OnSelect,		// OnSelect(true) + collider
		OnSelectTrue,	// OnSelect(true)
		OnSelectFalse,	// OnSelect(false)
	}
}
