using Pelvitix.PellaRel.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Base;
using Pelvitix.PellaRel.Infrastructure.Common.Factory;
using Pelvitix.PellaRel.Infrastructure.Common.Logging;
using Pelvitix.PellaRel.Infrastructure.Common.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.JiraCollector;
using Pelvitix.PellaRel.Infrastructure.Utilities.Messenger.Models;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Pelvitix.PellaRel.Infrastructure.Utilities.FontService.Base;
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement.UserHcpSession;
using Pelvitix.PellaRel.Application.Core.DTO;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Context;
using Pelvitix.PellaRel.Application.Core.Infrastructure.Platform.FingerprintAuthentication;

namespace Pelvitix.PellaRel.Application.Core
{
    public partial class App : Microsoft.Maui.Controls.Application, IAppNavigation
    {
        #region Properties

        [ImportService]
        public ILocalizationService LocalizationService { get; set; }

        private ICrossPlatformService<IFontService> FontService { get; } = ServiceResolver.Resolve<ICrossPlatformService<IFontService>>();
        
        [ImportService]
        public IMessengerService MessagingService { get; set; }

        public ObservableHistoryStack<IUserNavigation> NavigationStack { get; set; } =
            new ObservableHistoryStack<IUserNavigation>();

        public UserHcpRoleBase UserRole { get; set; }

        public Page PreLoadingPage { get; set; }

        [XmlTag(nameof(UserRole))]
        public string UserRoleString => UserRole?.GetType().Name;

        [ImportService]
        public IEmailComposerService EmailComposerService { get; set; }

        private ICrossPlatformService<IPerformanceMonitorService> _performanceMonitorService { get; } = ServiceResolver.Resolve<ICrossPlatformService<IPerformanceMonitorService>>();
        
        #endregion

        #region Constructor

        public App()
        {
            ServiceLocator.Current.ComposeParts(this);
            
            ApplicationUtils.RegisterBluetoothReconnect();
                            
            _resourceLookup = new Pelvitix.PellaRel.Application.Core.ResourceDictionary(CultureInfo.CurrentCulture);
            var constructorStopWatch = TimeStamper.Start();
            _performanceMonitorService.Current.Transition = new System.Diagnostics.Stopwatch();
            _performanceMonitorService.Current.HomeTransition = new System.Diagnostics.Stopwatch();
            MessagingCenter.Subscribe<string, DeeplinkMessageModel>(string.Empty, MessageBusConstants.DeeplinkMessageType, (sender, deeplinkData) =>
            {
                NavigationManager.AddNavigation(this, deeplinkData.Deeplink, deeplinkData.NavigationData, addAsFirstPage: !AppSettings.Instance.IsUserLoggedIn && string.Equals(deeplinkData.Name, Constants.MyTherapyDemo, StringComparison.OrdinalIgnoreCase));
            });

            MessagingCenter.Subscribe<bool, bool>(this, MessageBusConstants.UpdateBackgroundMessage,
                async (sender, args) => await MessagingService.UpdateBackgroundMessage(args)
            );

            Resources = new FakeResourceDictionary();
            Resources.MergedDictionaries.Clear();
           
            InitializeComponent();

            UserRole = HCPSession.GetUserRole();
            using (new UserSubSectionPerformanceLogger("Information", nameof(PreRenderConstructor)))
            using (new UserSubSectionPerformanceLogger("Information", "AppInitialize"))
            {

                AppSettings.Instance.IsServerDataUpdated = false;
                AppSettings.Instance.InAppFingerprintSensor = true;
                _performanceMonitorService.Current.Transition.Start();
                _performanceMonitorService.Current.HomeTransition.Start();                            
                DynamicThemeUtilityHelper.GetTheme();
                LocalizationService.GetKeyString(localeKey: Constants.Localization.FontFamilyKey);
                MainPage = new Page();
                HandleHomeImport();

                Sequence.Queue(async () =>
                {
                    await LanguageLocalizationHelper.GetLanguageLocalizationFromAppResource();
                    var languageFiles = new LanguageLocalizationObject();
                    var defaultFiles = new LanguageLocalizationObject();
                    if (!CrossApplicationHelper.IsConnectedToInternet())
                    {
                        languageFiles = HCPSettings.Instance.DefaultLanguageFiles;
                        defaultFiles = languageFiles; 
                    }
                    else
                    {
                        var serverLanguages = await LanguageLocalizationHelper.GetSupportedLanguagesFromServer(Constants.JsonHeaderOffline);
                        languageFiles = serverLanguages?.FirstOrDefault(x => x.LanguageCode.Equals(Constants.JsonHeader, StringComparison.OrdinalIgnoreCase)) ?? HCPSettings.Instance.DefaultLanguageFiles;
                        defaultFiles = serverLanguages?.FirstOrDefault(x => x.LanguageCode.Equals(Constants.JsonHeaderOffline, StringComparison.OrdinalIgnoreCase));
                        
                        var shouldDownloadFiles = LanguageLocalizationHelper.GetIfFileExistAndNotModified(languageFiles);
                        var shouldDownloadDefaultFiles = languageFiles.LanguageCode.Equals(Constants.JsonHeaderOffline, StringComparison.OrdinalIgnoreCase) || LanguageLocalizationHelper.GetIfFileExistAndNotModified(defaultFiles);
                        
                        if (!shouldDownloadFiles)
                            languageFiles = await LanguageLocalizationHelper.LocaleFiesDownload(languageFiles);

                        if (!shouldDownloadDefaultFiles)
                            defaultFiles = await LanguageLocalizationHelper.LocaleFiesDownload(defaultFiles);
                    }
                    
                    defaultFiles = LanguageLocalizationHelper.GetDefaultLanguageLocalizationFile(defaultFiles);
                    
                    var localizationService = ServiceResolver.Resolve<ILocalizationService>();
                    await localizationService.Initialize(languageFiles, defaultFiles);

                    AppInitialize();
                    MessagingCenter.Subscribe<DashboardView>(this, Constants.FirstLoadHistoryTime, async sender =>
                    {
                        _performanceMonitorService.Current.HomeTransition.Stop();
                        _performanceMonitorService.Current.HasStartedForResume = false;
                        _performanceMonitorService.Current.SkipBluetoothCall = false;
                        try
                        {
                            await DataDogLogger.LogUserSubSectionTimeAsync("PerformanceLogger", nameof(MessageBusConstants.TransitionToPage), "APPHomeDashboard", "Success", _performanceMonitorService.Current.HomeTransition.ElapsedMilliseconds);
                        }
                        catch(Exception ex)
                        {
                            LoggerManager.Log(LogLevel.Error, $"DataDogLogger Failed to Start in App {ex.Message}", ex);
                        }
                        _performanceMonitorService.Current.HomeTransition.Restart();
                    });
                   
                    MessagingCenter.Subscribe<SymptomMarkingReport>(this, Constants.DeviceHomePageLoadBatteryStatus, async report =>
                    {
                        try
                        {
                            var isLoggerFor = await DataDogLogger.IsLoggerForAsync();
                            if (!isLoggerFor)
                                await DataDogLogger.LogUserSubSectionAsync("PerformanceLogger", nameof(MessageBusConstants.TransitionToPage), $"{Constants.DeviceHomePageLoadBatteryStatus} - not sending time");
                        }
                        catch(Exception ex)
                        {
                            LoggerManager.Log(LogLevel.Error, $"DataDogLogger Failed to Start in App {ex.Message}", ex);
                        }
                    });
                    constructorStopWatch.Stop();
                    
                });
            }
        }
        #endregion

        #region Functions
        private static void AppInitialize()
        {
            using (new UserSubSectionPerformanceLogger("Information", "PrecacheManager"))
                ApplicationServices.GetInstance().PrecacheManager.InitializePrecaching();
        }
        
        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            NavigationManager.AddNavigation(this, uri, addAsFirstPage: !AppSettings.Instance.IsUserLoggedIn);
        }

        public static void Navigate(INavigationCommandExecutor commandExecutor, INavigationCommandParameter commandExecutionParameters)
        {

#if MATCURD && DEBUG
            PrisatixLogCommand prisatixcommand = new PrisatixLogCommand();
            prisatixcommand.Execute(commandExecutor);
            commandExecutionParameters.LogCommand = prisatixcommand.CommandName; 
#endif
      
            var platformSerivce = ServiceResolver.Resolve<IPlatformService>();
            if (platformSerivce is MauiPlatformService)
            {
                NavigationCommand.ExecuteCommandOnMain(commandExecutor, commandExecutionParameters, ExceptionHandling.DefaultAction);
            }
            else
            {
                NavigationCommand.ExecuteCommand(commandExecutor, commandExecutionParameters, ExceptionHandling.DefaultAction);
            }
        }

        /// <summary>
        /// On Start
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            FontService.Current?.ConfigureFonts();
        }

        /// <summary>
        /// On Sleep
        /// </summary>
        protected override void OnSleep()
        {
#if !(DEBUG && MATCURD)
            new PendoRegistryService().ClearMetaData();
#endif
        }

        #endregion

        #region Templates

        private const string ItemCommandPath = "ITEM_COMMAND_PATH";
        private const string ItemTextPath = "ITEM_TEXT_PATH";
        private const string ItemLabelStyleKey = "ITEM_LABEL_STYLE_KEY";

        internal static View CreateItemTemplateView()
        {
            var itemLayout = new StackLayout
            {
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(itemLayout, 0);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(ItemCommandPath, source: RelativeBindingSource.TemplatedParent));
            tapGesture.NumberOfTapsRequired = 1;
            itemLayout.GestureRecognizers.Add(tapGesture);

            var itemLabel = new Label
            {
                Margin = new Thickness(17, 0, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            if (Current?.Resources != null && Current.Resources.TryGetValue(ItemLabelStyleKey, out var labelStyle))
                itemLabel.Style = labelStyle as Style;
            itemLabel.SetBinding(Label.TextProperty, new Binding(ItemTextPath, source: RelativeBindingSource.TemplatedParent));
            itemLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            itemLayout.Children.Add(itemLabel);

            return itemLayout;
        }

        #endregion
    }
}
