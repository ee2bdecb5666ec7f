using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl
{
    /// <summary>
    /// The line graph the screens place: a <see cref="LineGraphDrawable"/> that draws itself, with
    /// its data source bound through <see cref="LinearGraphSourceProperty"/>.
    /// </summary>
    public class LinearGraph : LineGraphDrawable
    {
        /// <summary>
        /// The data the screens bind: the drawable's <see cref="LineGraphDrawable.GraphData"/>.
        /// </summary>
        public static readonly BindableProperty LinearGraphSourceProperty = GraphDataProperty;

        public LinearGraph()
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
