using System.Reflection;
using Pelvitix.PellaRel.Application.Core.Localization;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Base
{
    /// <summary>
    /// Base of the popup views. A popup view describes itself with a static GetCommonPopup method
    /// that returns a CommonPopUp; the popup renders that description. Its buttons run the commands
    /// of its view model in the order the view model declares them (the primary button the first,
    /// the secondary button the second), and the help label runs the command whose name speaks of
    /// help or tap. A button whose view model has no command for it closes the popup and reports
    /// the button.
    /// </summary>
    public abstract class PopUpBase : ContentView
    {
        public PopUpNames PopUpName { get; private set; }

        /// <summary>
        /// A popup without buttons closes by itself, when its work is done.
        /// </summary>
        public bool IsAutoClose { get; private set; }

        /// <summary>
        /// The description the popup view gives for the parameter: GetCommonPopup with a parameter
        /// of the parameter's type, else the one without parameters.
        /// </summary>
        internal CommonPopUp GetDescription(object parameter)
        {
            var methods = GetType().GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Where(method => method.Name == "GetCommonPopup").ToList();
            var withParameter = methods.FirstOrDefault(method => method.GetParameters().Length == 1 && parameter != null && method.GetParameters()[0].ParameterType.IsInstanceOfType(parameter));
            if (withParameter != null)
            {
                return (CommonPopUp)withParameter.Invoke(null, new[] { parameter });
            }

            var method = methods.FirstOrDefault(m => m.GetParameters().All(p => p.IsOptional)) ?? methods.FirstOrDefault();
            return (CommonPopUp)method?.Invoke(null, method.GetParameters().Select(p => p.IsOptional ? p.DefaultValue : null).ToArray());
        }

        /// <summary>
        /// Builds the popup from its description, bound to its view model.
        /// </summary>
        internal void Render(PopUpNames popUpName, CommonPopUp popUp, ViewModelBase viewModel, Action<PopupButtonId> onButton)
        {
            PopUpName = popUpName;
            BindingContext = viewModel;
            var commands = viewModel?.GetType().GetProperties().Where(property => typeof(ICommand).IsAssignableFrom(property.PropertyType) && property.DeclaringType == viewModel.GetType()).ToList() ?? new List<PropertyInfo>();
            var helpCommand = commands.FirstOrDefault(command => command.Name.Contains("Help") || command.Name.Contains("Tap"));
            var buttonCommands = commands.Where(command => command != helpCommand).ToList();

            var layout = new VerticalStackLayout { ClassId = "PopUp", Padding = 24, Spacing = 12 };
            AddImage(layout, popUp.PopupIconImage);
            AddLabel(layout, popUp.PopUpLabelTitle);
            AddLabel(layout, popUp.PopUpLabelDescription);
            foreach (var description in popUp.PopUpLabelDescriptionList ?? new List<PopUpLabel>())
            {
                AddLabel(layout, description);
            }

            AddImage(layout, popUp.PopUpImageHelp);
            var help = AddLabel(layout, popUp.PopUpLabelHelp);
            if (help != null && helpCommand != null)
            {
                help.GestureRecognizers.Add(new TapGestureRecognizer { Command = (ICommand)helpCommand.GetValue(viewModel) });
            }

            AddLabel(layout, popUp.ErrorCode);
            AddButton(layout, popUp.PopUpPrimaryButton, buttonCommands.ElementAtOrDefault(0)?.GetValue(viewModel) as ICommand, () => onButton(PopupButtonId.PopupButton1));
            AddButton(layout, popUp.PopUpSecondaryButton, buttonCommands.ElementAtOrDefault(1)?.GetValue(viewModel) as ICommand, () => onButton(PopupButtonId.PopupButton2));
            IsAutoClose = popUp.PopUpPrimaryButton == null;
            Content = new Border { Content = layout, BackgroundColor = Colors.White };
        }

        protected static CommonPopUp GetSingleButtonPopupWithDescription(PopUpImage iconImage, PopUpLabel titleLabel, PopUpLabel descriptionLabel, PopUpButton primaryButton, PopUpLabel errorCode = null)
        {
            return CommonPopUp.GetSingleButtonPopupWithDescription(iconImage, titleLabel, descriptionLabel, primaryButton, errorCode);
        }

        protected static CommonPopUp GetSingleButtonPopupWithDescriptionAndHelp(PopUpImage helpImage, PopUpLabel helpLabel, PopUpImage iconImage, PopUpLabel titleLabel, PopUpLabel descriptionLabel, PopUpButton primaryButton, PopUpLabel errorCode = null)
        {
            return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(helpImage, helpLabel, iconImage, titleLabel, descriptionLabel, primaryButton, errorCode);
        }

        private static void AddImage(Layout layout, PopUpImage image)
        {
            if (image != null)
            {
                layout.Add(new Image { Source = image.ImageSource, AutomationId = image.ImageAutomationId });
            }
        }

        private static Label AddLabel(Layout layout, PopUpLabel popUpLabel)
        {
            if (popUpLabel == null)
            {
                return null;
            }

            var label = new Label { Text = popUpLabel.LabelText, AutomationId = popUpLabel.LabelAutomationId, TextType = popUpLabel.TextType };
            if (popUpLabel.IsLabelBindable)
            {
                // A bindable label names the view model's text property that it shows.
                label.SetBinding(Label.TextProperty, popUpLabel.LabelText);
            }

            layout.Add(label);
            return label;
        }

        private static void AddButton(Layout layout, PopUpButton popUpButton, ICommand command, Action withoutCommand)
        {
            if (popUpButton != null)
            {
                layout.Add(new Button
                {
                    Text = popUpButton.ButtonText,
                    AutomationId = popUpButton.ButtonAutomationId,
                    Command = command ?? new Command(withoutCommand),
                });
            }
        }
    }
}
