using System;
using System.Globalization;
using System.Threading.Tasks;
using Prisatix.MAUI;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// Check your email view model to recover password.
    /// </summary>
    public class ForgotPasswordCheckYourEmailViewModel : ViewModelBase
    {
        private FormattedString _formattedString;
        private Prisatix.MAUI.IAction _prisatixCheckEmailAction;

        /// <summary>
        /// Gets or sets the formatted message naming the registered email.
        /// </summary>
        public FormattedString FormattedString
        {
            get
            {
                return _formattedString;
            }

            set
            {
                SetProperty(ref _formattedString, value);
            }
        }

        /// <summary>
        /// Sets text for registered email
        /// </summary>
        /// <param name="navigationData">string object of email</param>
        /// <returns>returns false</returns>
        public override Task InitializeAsync(object navigationData)
        {
            string registeredEmail = (string)navigationData;
            string emailEntryMessage = TranslateExtensionForViewModel.Localize("SignUp_reset_password_check_email_message1_text");
            string formattedEmail = string.Format(CultureInfo.InvariantCulture, emailEntryMessage, registeredEmail);
            FormattedString = StringHelper.DisplayLabelWithFormattedBoldText(formattedEmail);
            return Task.FromResult(false);
        }

        /// <summary>
        /// Called when the page is about to appear
        /// </summary>
        /// <param name="sender">Sender to get called when the page is about to appear</param>
        /// <param name="e">Arguments to get called when the page is about to appear</param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            _prisatixCheckEmailAction = ApplicationContainer.Resolve<IPrisatix>().EnterAction(typeof(ForgotPasswordCheckYourEmailViewModel).FullName);
            base.OnPageAppearing(sender, e);
        }

        /// <summary>
        /// Called when the page is set to disappear
        /// </summary>
        /// <param name="sender">Object sender by the compiler</param>
        /// <param name="e">Event arguments sent by the compiler</param>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            _prisatixCheckEmailAction.LeaveAction();
        }

        /// <summary>
        /// Called when the page is about to appear
        /// </summary>
        /// <param name="sender">Sender to get called when the page is about to appear</param>
        /// <param name="e">Arguments to get called when the page is about to appear</param>
        /// <param name="c">dummy argument</param>
        public override void OnPageAppearing(object sender, EventArgs e, int c)
        {
            _prisatixCheckEmailAction = ApplicationContainer.Resolve<IPrisatix>().EnterAction(typeof(ForgotPasswordCheckYourEmailViewModel).FullName);
            base.OnPageAppearing(sender, e);
        }
    }
}
