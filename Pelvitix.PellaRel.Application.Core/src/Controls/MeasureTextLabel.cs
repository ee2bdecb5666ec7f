/*
 * Extends the MAUI Label with a bindable boolean, IsFitToSingleLine, which is true by default; the
 * class itself adds no measuring or layout logic.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class MeasureTextLabel : Label
    {
        #region Properties
        /// <summary>
        /// Two-way by default, so a binding with no explicit mode also writes changes made on the
        /// label back to its source.
        /// </summary>
        public static readonly BindableProperty IsFitToSingleLineProperty =
            BindableProperty.Create(nameof(IsFitToSingleLine), typeof(bool), typeof(MeasureTextLabel), true, BindingMode.TwoWay);
        public bool IsFitToSingleLine
        {
            get { return (bool)GetValue(IsFitToSingleLineProperty); }
            set { SetValue(IsFitToSingleLineProperty, value); }
        }

        #endregion

        #region Constructor
        public MeasureTextLabel() : base() { }
        #endregion
    }
}
