namespace Pelvitix.PellaRel.Application.Core.Controls;

/// <summary>
/// Word Wrap Button.
/// </summary>
public class WordWrapButton : Button
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WordWrapButton"/> class.
    /// </summary>
    public WordWrapButton()
    {
    }
}
