/// <summary>
/// When the intro finishes, starts the tutorial's Move objective before the base unsubscribes.
/// </summary>
public class IntroCinematic : AbstractCinematic {

    protected override void OnFinishedPlaying(bool skipped) {
        Singleton<Tutorial>.Instance.StartObjective(Tutorial.TutorialPart.Move);
        base.OnFinishedPlaying(skipped);
    }
}
