using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.About
{
    public class AboutViewModel : ViewModelBase
    {
        private string _modelNumber;

        private string _versionNumber;

        private string _uniqueDeviceIdentifier;

        private readonly ICrossPlatformService _crossPlatformService;

        private Uri _contactUsUrl;

        private Uri _legalInfoUrl;

        private bool _urlLoadedSuccessfully;

        public AboutViewModel()
        {
            _crossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
            ContactUsUrl = new Uri(PellaRelEnvironmentConfig.Current.ContactUsUrl);
            LegalInfoUrl = new Uri(PellaRelEnvironmentConfig.Current.LegalInformationUrl);
        }

        /// <summary>
        /// Gets the ContactUsCommand.
        /// </summary>
        public ICommand ContactUsCommand => new Command(async () => await ContactUsLaucher());

        /// <summary>
        /// Gets the LegalInformationCommand.
        /// </summary>
        public ICommand LegalInformationCommand => new Command(async () => await LoadLegalInformationUrl());

        /// <summary>
        /// Gets the PrivacyStatementCommand.
        /// </summary>
        public ICommand PrivacyStatementCommand => new Command(() => PrivacyStatementPage());

        /// <summary>
        /// Gets or sets the Contact Us Url.
        /// </summary>
        public Uri ContactUsUrl
        {
            get => _contactUsUrl;
            set => _contactUsUrl = value;
        }

        /// <summary>
        /// Gets or sets the Legal Information Url.
        /// </summary>
        public Uri LegalInfoUrl
        {
            get => _legalInfoUrl;
            set => _legalInfoUrl = value;
        }

        /// <summary>
        /// Gets or sets the Model Number.
        /// </summary>
        public string ModelNumber
        {
            get => this._modelNumber;
            set => this.SetProperty(ref _modelNumber, value);
        }

        /// <summary>
        /// Gets or sets the Version Number.
        /// </summary>
        public string VersionNumber
        {
            get => this._versionNumber;
            set => this.SetProperty(ref _versionNumber, value);
        }

        /// <summary>
        /// Gets or sets the Unique DeviceIdentifier Number.
        /// </summary>
        public string UniqueDeviceIdentifier
        {
            get => this._uniqueDeviceIdentifier;
            set => this.SetProperty(ref _uniqueDeviceIdentifier, value);
        }

        /// <summary>
        /// Gets or sets whether the URL loaded successfully or failed.
        /// </summary>
        public bool v_UrlLoadedSuccessfully
        {
            get => this._urlLoadedSuccessfully;
            set => _urlLoadedSuccessfully = value;
        }

        /// <summary>
        /// Opens the Contact Us url in the default browser.
        /// </summary>
        /// <returns>Returns Task.</returns>
        private async Task ContactUsLaucher()
        {
            v_UrlLoadedSuccessfully = await this._crossPlatformService.OpenDefaultBrowser(this.ContactUsUrl);
        }

        private async Task LoadLegalInformationUrl()
        {
            v_UrlLoadedSuccessfully = await this._crossPlatformService.OpenDefaultBrowser(this.LegalInfoUrl);
        }

        /// <summary>
        /// Navigate to Privacy Statement Page.
        /// </summary>
        private void PrivacyStatementPage()
        {
            v_NavigationService.NavigateToAsync<PrivacyStatementViewModel>(parameter: false);
        }
    }
}
