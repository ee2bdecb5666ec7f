/*
 * Constructor part of the primary-device symptom marking page. It only builds the page, and the
 * attribute leaves this part out of code coverage.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Converters;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
    [ExcludeFromCodeCoverage]
    public partial class SymptomMarkingPrimaryDeviceView
    {
        public SymptomMarkingPrimaryDeviceView()
        {
            InitializeComponent();
        }
    }
}
