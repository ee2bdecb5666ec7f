/*
 * Chains handlers so focus steps through the serial number boxes in order, ending at the last-four
 * box; each box passes focus on only when it holds exactly three characters or none.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;
using Microsoft.Maui.Controls;
using System;

public partial class DeviceSerialNumberView : ContentPage
{
    private void cse(object sender, EventArgs e)
    {
        // One or two characters keeps focus here so the group can be finished.
        if (serialNumberEntry_toHyphen.Text.Length == 3 || serialNumberEntry_toHyphen.Text.Length == 0)
        {
            serialNumberEntry_toHyphen_To_1.Focus();
        }
    }

    private void OnSerialNumberToHyphenTo1Completed(object sender, EventArgs e)
    {
        if (serialNumberEntry_toHyphen_To_1.Text.Length == 3 || serialNumberEntry_toHyphen_To_1.Text.Length == 0)
        {
            serialNumberEntry_toHyphen_To_2.Focus();
        }
    }

    private void OnSerialNumberToHyphenTo2Completed(object sender, EventArgs e)
    {
        if (serialNumberEntry_toHyphen_To_2.Text.Length == 3 || serialNumberEntry_toHyphen_To_2.Text.Length == 0)
        {
            serialNumberEntry_last4.Focus();
        }
    }
}
