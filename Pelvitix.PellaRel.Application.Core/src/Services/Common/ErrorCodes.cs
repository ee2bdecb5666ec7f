/*
 * Numeric error codes the UI reacts to. Invalid is -1 and None is 0; every other code runs without
 * gaps from 600 to 626. The next new code can therefore take 627 without colliding with an
 * existing value.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Common;

public enum ErrorCodes
{
    // ERROR CODES FOR UI
    Invalid = -1,
    None = 0,
    /// <summary>
    /// Some failures have separate sign-up and log-in codes, such as 601 and 621 or 600 and 624, so
    /// the code itself tells which flow failed.
    /// </summary>
    InvalidDeviceInfoSignUp = 600,
    RequiredUUIDsMissingSignUp = 601,
    DeviceSerialNumberAlreadyInUse = 602,
    InvalidDeviceSerialNumberFormat = 603,
    InvalidPasswordFormat = 604,
    InvalidUserNameFormat = 605,
    MaxUUIDCandidateCountExceeded = 606,
    NullRequest = 607,
    UUIDBlacklistedSignUp = 608,
    UUIDBlacklistedLogIn = 609,
    InvalidAccountTypeLogIn = 610,
    UserAccountIsLockedLogIn = 611,
    SessionConfirmationPending = 612,
    InitialTransmissionNotComplete = 613,
    NoUnfilteredEducationContent = 614,
    NoFilteredEducationContent = 615,
    NoArticlesToShow = 616,
    WebViewGenericLoadError = 617,
    WebViewSSLLoadError = 618,
    HttpErrorAvailable = 619,
    UnauthorizedReceivedOnSignup = 620,
    RequiredUUIDsMissingLogIn = 621,
    Timeout = 622,
    AllowedListCouldNotBeDownloaded = 623,
    InvalidDeviceInfoLogIn = 624,
    NoMelvariaUuidsInTheVicinity = 625,
    SslError = 626
}
