/// <summary>
/// Plays the sound named in the inspector through AudioController whenever called; base OnCalled is
/// not run.
/// </summary>
public class UIReactionSound : UIReaction
{
	public string sound;
	
	
	public UIReactionSound()
	{
	}
	
	protected override void OnCalled (bool instant, bool onlyFetchTweens = false)
	{
		AudioController.Play(sound);
	}
}
