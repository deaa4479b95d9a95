/// <summary>
/// An answer or the close button of the parental gate view.
/// </summary>
public class ParentalGateButton : ButtonWidget
{
    protected override void DoTouch()
    {
        ((ParentalGate)GlobalSingletonBehaviour<AppState>.instance.parentalGateSvc).Answer(this);
    }
}
