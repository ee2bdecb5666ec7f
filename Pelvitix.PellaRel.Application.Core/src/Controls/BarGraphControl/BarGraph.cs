using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl
{
    /// <summary>
    /// The bar graph the screens place: a <see cref="BarGraphDrawable"/> that draws itself, with its
    /// data source bound through <see cref="BarGraphSourceProperty"/>.
    /// </summary>
    public class BarGraph : BarGraphDrawable
    {
        /// <summary>
        /// The data the screens bind: the drawable's <see cref="BarGraphDrawable.GraphData"/>.
        /// </summary>
        public static readonly BindableProperty BarGraphSourceProperty = GraphDataProperty;

        public BarGraph()
        {
            Drawable = this;
        }

        /// <summary>
        /// Redraws when new data arrives.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == GraphDataProperty.PropertyName)
            {
                Invalidate();
            }
        }
    }
}
