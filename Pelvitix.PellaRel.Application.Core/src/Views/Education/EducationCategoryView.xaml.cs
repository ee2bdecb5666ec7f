using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.Education;

/// <summary>
/// EducationCategoryView types.
/// </summary>
public partial class EducationCategoryView : ContentPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EducationCategoryView" /> class.
    /// </summary>
    public EducationCategoryView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Gets the education category drawable area.
    /// </summary>
    /// <returns>Rect.</returns>
    public Rect GetEducationCategoryDrawableArea()
    {
        double itemHeight = (Category.Width - 26) / 2;
        return new Rect
            (
                12,
                EducationPanel.Y + EducationPanel.Height + 12,
                Category.Width - 26, itemHeight + 77
            );
    }

    /// <summary>
    /// Gets the education category drawable area.
    /// </summary>
    /// <param name="space">The space.</param>
    /// <returns>Rect.</returns>
    public Rect GetEducationCategoryDrawableArea(int space)
    {
        double itemHeight = (Category.Width - 26) / 2;
        return new Rect
            (
                12,
                EducationPanel.Y + EducationPanel.Height + 12,
                Category.Width - 26,
                itemHeight + 77
            );
    }
}
