namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;
using Microsoft.Maui.Controls;
using System;

public partial class DeviceSerialNumberView : ContentPage
{
    /// <summary>
    /// Each handler moves focus one field forward when its field reaches three characters or is
    /// emptied; the last field has no handler here, so focus stops there.
    /// </summary>
    private void cse(object sender, EventArgs e)
    {
        // Exactly three, not three or more, triggers the move, so a paste that overfills the field
        // leaves focus in place.
        if (jdhpuq8jdhui_a2oa4o8av.Text.Length == 3 || jdhpuq8jdhui_a2oa4o8av.Text.Length == 0)
        {
            ugsvedbj7_3c8cefl8dgse.Focus();
        }
    }

    private void aemwibi7yjx9w(object sender, EventArgs e)
    {
        if (ugsvedbj7_3c8cefl8dgse.Text.Length == 3 || ugsvedbj7_3c8cefl8dgse.Text.Length == 0)
        {
            mlkdbm78880wsduz911lkc.Focus();
        }
    }

    private void wnhndy3wkdbk0(object sender, EventArgs e)
    {
        if (mlkdbm78880wsduz911lkc.Text.Length == 3 || mlkdbm78880wsduz911lkc.Text.Length == 0)
        {
            o5i3_zhgvhjlkb1csnbxe4.Focus();
        }
    }
}
