namespace AnimationOrTween
{
	/// <summary>
	/// What to do when the Play function is called.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Explicit -1, 0 and 1 values; Unity stores enums as numbers, so renumbering changes saved
		/// settings.
		/// </summary>
		Reverse	= -1,
		Toggle	= 00,
		Forward	= 01,
	}

	/// <summary>
	/// State of the activation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Numbered implicitly from zero, so inserting a member shifts every later value in saved
		/// settings.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// End condition determines what happens when the animation finishes playing forward or backwards.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 for reverse and 1 for forward.
		/// </summary>
		DisableAfterReverse	= -1,
		DoNotDisable		= 00,
		DisableAfterForward	= 01,
	}

	/// <summary>
	/// Whether the animation should be activated prior to playback.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
