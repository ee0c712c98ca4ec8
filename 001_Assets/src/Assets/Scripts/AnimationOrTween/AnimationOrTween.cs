/*
 * Enumerations controlling when a tween disables or enables its object, which direction it plays,
 * and which input event triggers it.
 */
namespace AnimationOrTween
{
public enum DisableCondition
{
DisableAfterReverse = -1,
/// <summary>
/// DoNotDisable sits at 0, between reverse (-1) and forward (1), matching the signs of Direction.
/// </summary>
DoNotDisable,
DisableAfterForward = 1,
}
public enum Direction
{
Reverse = -1,
Toggle,
Forward = 1,
}
public enum Trigger
{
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
OnSelectFalse = 13
}
public enum EnableCondition
{
DoNothing,
EnableThenPlay
}
}
