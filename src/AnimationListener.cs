/// <summary>
/// Callback contract whose single method, ProceedAnimationFinished, takes no arguments and returns
/// nothing.
/// </summary>
public interface AnimationListener
{
	void ProceedAnimationFinished();
}
