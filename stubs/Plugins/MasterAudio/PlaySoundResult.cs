// Stand-in for Master Audio (DarkTonic): what a play call answers.
namespace DarkTonic.MasterAudio
{
	/// <summary>
	/// The answer of a <c>MasterAudio.PlaySound*</c> call: whether the sound played now or is scheduled
	/// for later, and the variation that plays it.
	/// </summary>
	public class PlaySoundResult
	{
		public bool SoundPlayed { get; set; }

		public bool SoundScheduled { get; set; }

		public SoundGroupVariation ActingVariation { get; set; }
	}
}
