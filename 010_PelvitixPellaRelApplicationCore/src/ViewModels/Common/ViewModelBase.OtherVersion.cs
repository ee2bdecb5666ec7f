using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using System.Net;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    // Members of another product version (pump-therapy features, a network service member this version lacks); kept out of the build.
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Checks if patient is unenrolled from Pds Feature using the Pds FeatureId
        /// </summary>
        internal bool IsPatientUnEnrolled()
        {
          bool isNegative = false;
          // Any other device type, or a null feature list, returns false without reading the
          // features.
          if (GetDeviceType() == DeviceType.TandemServer && v_PellaRelUser.UserAccountState.UserFeatures != null)
          {
            List<PdsFeature> listOfFeatures = v_PellaRelUser.UserAccountState.UserFeatures
              .Where(item => item.Key == PdsFeatureId.RemoteBolus || item.Key == PdsFeatureId.ControlIQ || item.Key == PdsFeatureId.RemoteCorrectionBolus).ToList();

            if (listOfFeatures.Count == 3)
            {
              // The three-item count check only rules out a missing feature; duplicate keys could
              // also reach three. The result is true only when every one of the filtered entries
              // has a value of true.
              if (listOfFeatures.TrueForAll(obj => (obj.Value == true)))
              {
                isNegative = true;
              }
            }
          }

          return isNegative;
        }

        /// <summary>
        /// Check if the app can reach the remote server
        /// </summary>
        /// <returns>true if app can reach server. false otherwise</returns>
        public async Task<bool> IsRemoteNetworkReachable(bool showConnectivityPopup, CancellationToken token, int reserved)
        {
            // The result starts as a failure, so any exception path, including a cancellation,
            // returns false.
            var remoteErrorOccurred = true;
            try
            {
                await v_NetworkService.IsRemoteNetworkReachable(token);
                // The connectivity popup is removed only once the server has been confirmed
                // reachable.
                await RemoveConnectivityPopup();
                remoteErrorOccurred = false;
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.RequestCanceled)
            {
                // Do not show the connectivity popup if the network request is canceled
            }
            catch (Exception e)
            {
                // Only errors that are not cancellations reach the connectivity handler, which
                // receives the caller's request to show the popup.
                await ConnectivityIssuesHandler(showConnectivityPopup, e);
            }
            return !remoteErrorOccurred;
        }
    }
}
