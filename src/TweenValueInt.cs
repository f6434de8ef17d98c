/// <summary>
/// The integer flavour of TweenValue that UISpinButton declares.
/// </summary>
public class TweenValueInt : TweenValue
{
}
