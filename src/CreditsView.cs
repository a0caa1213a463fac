/// <summary>
/// The credits, opened from the settings; their back button closes the top view.
/// </summary>
public class CreditsView : BaseView {
}
