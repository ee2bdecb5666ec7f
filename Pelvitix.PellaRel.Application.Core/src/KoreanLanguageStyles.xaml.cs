/*
 * Backs a XAML-defined MAUI resource dictionary whose entries load on construction.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core;

public partial class KoreanLanguageStyles : ResourceDictionary
{
    public KoreanLanguageStyles()
    {
        // Loads the markup's resources into this dictionary; skipping it leaves it empty.
        InitializeComponent();
    }
}
