using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using NotifyPropertyChangedBase = Pelvitix.PellaRel.Application.Core.ViewModels.Common.NotifyPropertyChangedBase;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet
{
    /// <summary>
    /// PageSheetViewData class provides the data for different PageSheet and custom alert.
    /// </summary>
    public class PageSheetViewData : NotifyPropertyChangedBase
    {
        #region Private Variable

        private string _title;
        private string _description;
        private string _positiveText;
        private string _negativeText;
        private string _errorCode;
        private string _automationId;
        private Style _titleStyle;
        private string _iconName;
        private Geometry _data;
        private Color _iconColor;
        private ICommand _positiveCommand;
        private ICommand _negativeCommand;
        private ICommand _helpCommand;

        #endregion Private Variable

        #region Properties

        /// <summary>
        /// Gets or sets Title property indicates the Title text of the PageSheet and CustomAlert.
        /// </summary>
        public string Title
        {
            get => _title;
            // Plain setters raise no change notification, so a bound view only sees values set
            // before binding; the same holds for the other plain setters here.
            set => _title = value;
        }
        /// <summary>
        /// Gets or sets Description property indicates the descriptional text of PageSheet and CustomAlert.
        /// </summary>
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Gets or sets PositiveText property indicates the text for positive button.
        /// </summary>
        public string PositiveText
        {
            get => _positiveText;
            set => _positiveText = value;
        }
        /// <summary>
        /// Gets or sets NegativeText property indicates the text for negative button.
        /// </summary>
        public string NegativeText
        {
            get => _negativeText;
            set => _negativeText = value;
        }
        /// <summary>
        /// Gets or sets AutomationId property indicates the id for an automation element in a page.
        /// </summary>
        public string AutomationId
        {
            get => _automationId;
            set => _automationId = value;
        }
        /// <summary>
        /// Gets or sets ErrorCode property indicates the error code .
        /// </summary>
        public string ErrorCode
        {
            get => _errorCode;
            // ErrorCode is the only property that raises a change notification, so it can be
            // updated while the sheet is shown. IsErrorCodeVisible is not raised along with it.
            set => SetProperty(ref _errorCode, value);
        }
        /// <summary>
        /// Gets or sets TitleStyle property is used to change the style for Title in PageSheet and Custom alert.
        /// </summary>
        public Style TitleStyle
        {
            get => _titleStyle;
            set => _titleStyle = value;
        }
        /// <summary>
        /// Gets or sets IconName property to get or set icon name.
        /// </summary>
        public string IconName
        {
            get => _iconName;
            set => _iconName = value;
        }
        /// <summary>
        /// Gets or sets Data property to set icon path data.
        /// </summary>
        public Geometry Data
        {
            get => _data;
            set => _data = value;
        }
        /// <summary>
        /// Gets or sets IconHexColor property used to change the icon color dynamically.
        /// </summary>
        public Color IconHexColor
        {
            // The property is named IconHexColor but holds a Color object, not a hex string.
            get => _iconColor;
            set => _iconColor = value;
        }

        /// <summary>
        /// Gets or sets PositiveCommand property used to set the command for Positive button.
        /// </summary>
        public ICommand PositiveCommand
        {
            // A null command leaves the positive button with nothing to run. Visibility depends on
            // PositiveText, not on this command.
            get => _positiveCommand;
            set => _positiveCommand = value;
        }
        /// <summary>
        /// Gets or sets NegativeCommand property used to set the command for Negative button.
        /// </summary>
        public ICommand NegativeCommand
        {
            get => _negativeCommand;
            set => _negativeCommand = value;
        }
        /// <summary>
        /// Gets or sets HelpCommand property used to set the command for Help button.
        /// </summary>
        public ICommand HelpCommand
        {
            get => _helpCommand;
            set => _helpCommand = value;
        }
        /// <summary>
        /// Gets IsHelpTextVisible property is used to show or hide the help button.
        /// </summary>
        public bool IsHelpTextVisible => HelpCommand != null;
        /// <summary>
        /// Gets IsPositiveTextVisible property is used to show or hide the Positive button.
        /// </summary>
        public bool IsPositiveTextVisible => !string.IsNullOrWhiteSpace(PositiveText);
        /// <summary>
        /// Gets IsNegativeTextVisible property is used to show or hide the Negative button.
        /// </summary>
        public bool IsNegativeTextVisible => !string.IsNullOrWhiteSpace(NegativeText);
        /// <summary>
        /// Gets IsDescriptionTextVisible property is used to show or hide the Description text.
        /// </summary>
        public bool IsDescriptionTextVisible => !string.IsNullOrWhiteSpace(Description);
        /// <summary>
        /// Gets IsErrorCodeVisible property is used to show or hide the ErrorCode text.
        /// </summary>
        public bool IsErrorCodeVisible => !string.IsNullOrWhiteSpace(ErrorCode);


        #endregion Properties
    }
}
