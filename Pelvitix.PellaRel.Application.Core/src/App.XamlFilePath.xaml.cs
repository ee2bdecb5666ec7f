using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService.DeepLink;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Pelvitix.PellaRel.PellaRelService;
using Pelvitix.PellaRel.Service.Notification;
using Pelvitix.PellaRel.View.Core;
using Pelvitix.PellaRel.ViewModel.Core.Agreement;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core;

[XamlFilePath("App.xaml")]
public partial class App : global::Microsoft.Maui.Controls.Application
{
}
