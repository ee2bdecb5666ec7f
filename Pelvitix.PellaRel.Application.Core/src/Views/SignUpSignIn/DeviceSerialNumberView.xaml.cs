/*
 * Wires the Completed events of a page's serial-number entry fields, moving focus onward from one
 * field and passing completion of the last field to the bound view model.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn
{
    public partial class DeviceSerialNumberView : ContentPage
    {
        private const int NumberOfDigits = 3;
        private const int NumberOfAlphaCharacters = 0;
        public DeviceSerialNumberView()
        {
            InitializeComponent();
            serialNumberEntry_last4.Completed += OnSerialNumberChanged;
            serialNumberEntry_toHyphen.Completed += (sender, e) =>
            {
                // Focus moves on only when the field holds exactly three characters or is empty.
                // Two characters, for example, leave the focus in this field.
                if (serialNumberEntry_toHyphen.Text.Length == NumberOfDigits || serialNumberEntry_toHyphen.Text.Length == 0)
                {
                    serialNumberEntry_toHyphen_To_1.Focus();
                }
            };
            serialNumberEntry_toHyphen_To_1.Completed += OnSerialNumberToHyphenTo1Completed;

        }

        /// <summary>
        /// The last part completed: the view model checks it as it checks a change of its text.
        /// </summary>
        private void OnSerialNumberChanged(object sender, System.EventArgs e)
        {
            (BindingContext as ViewModels.SignUpSignIn.DeviceSerialNumberViewModel)?.This_DSN_Entry_4_TextChanged();
        }
    }
}
