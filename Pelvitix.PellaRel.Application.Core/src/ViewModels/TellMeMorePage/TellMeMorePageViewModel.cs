/*
 * Supplies the texts and link handling for a "tell me more" page. The constructor checks the
 * mobile platform once. On iOS it fills two FormattedString properties by localizing each key and
 * passing the result to StringHelper for bold formatting. On every other platform it fills two
 * plain localized string properties instead, so only one pair of properties ever holds values.
 * Tapping a link sends its string to the help sheet, which opens modally.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Microsoft.Maui.Controls;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.TellMeMorePage;

public class TellMeMorePageViewModel : ViewModelBase
{
    /// <summary>
    /// Each read of this property builds a new Command. Its string parameter is passed as the
    /// navigation argument to the help sheet view model.
    /// </summary>
    public ICommand LabelClickCommand
    {
        get
        {
            return new Command<string>((string url) =>
            {
                v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(url);
            });
        }
    }


    /// <summary>
    /// Set only on iOS. On other platforms this field stays null.
    /// </summary>
    private FormattedString descriptionActiveDefinitionIOS;

    public FormattedString DescriptionActiveDefinitionIOS
    {
        get => descriptionActiveDefinitionIOS;
        set => SetProperty(ref descriptionActiveDefinitionIOS, value);
    }

    private FormattedString descriptionLastCommunicationIOS;

    public FormattedString DescriptionLastCommunicationIOS
    {
        get => descriptionLastCommunicationIOS;
        set => SetProperty(ref descriptionLastCommunicationIOS, value);
    }

    /// <summary>
    /// Set on every platform except iOS, where it stays null.
    /// </summary>
    private string descriptionActiveDefinitionAndroid;

    public string DescriptionActiveDefinitionAndroid
    {
        get => descriptionActiveDefinitionAndroid;
        set => SetProperty(ref descriptionActiveDefinitionAndroid, value);
    }


    private string descriptionLastCommunicationAndroid;

    public string DescriptionLastCommunicationAndroid
    {
        get => descriptionLastCommunicationAndroid;
        set => SetProperty(ref descriptionLastCommunicationAndroid, value);
    }


    public TellMeMorePageViewModel()
    {
        if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
        {
            DescriptionActiveDefinitionIOS = DisplayBoldOnCached("TellMeMore_ActiveDefinition");
            DescriptionLastCommunicationIOS = DisplayBoldOnCached("TellMeMore_LastCommunication");
        }
        else
        {
            DescriptionActiveDefinitionAndroid = "TellMeMore_ActiveDefinition".Localize();
            DescriptionLastCommunicationAndroid = "TellMeMore_LastCommunication".Localize();
        }
    }

    /// <summary>
    /// Opens the help sheet with the given url, the same way LabelClickCommand does.
    /// </summary>
    private void OnClickActive(string url, int v)
    {
        v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(url);
    }

    /// <summary>
    /// The key is localized first. Bold formatting is then applied to the translated text, not to
    /// the key.
    /// </summary>
    private FormattedString DisplayBoldOnCached(string key)
    {
        return StringHelper.DisplayLabelWithFormattedBoldText(key.Localize());
    }
}
