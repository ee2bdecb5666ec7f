namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// The progress bar of the sign-up and symptom-marking progress screens; its platform renderer
    /// makes the unfilled track transparent.
    /// </summary>
    public class CustomProgressBarView : ProgressBar
    {
    }
}
