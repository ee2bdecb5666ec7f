using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.Messages
{
    /// <summary>
    /// A step of the messages walkthrough, for the patient's device type.
    /// </summary>
    public abstract class MessagesOnBoardingConfig : OnBoardingViewConfiguration
    {
        protected MessagesOnBoardingConfig(DeviceType deviceType)
        {
            DeviceType = deviceType;
        }

        public DeviceType DeviceType { get; }
    }

    /// <summary>
    /// The welcome to the inbox.
    /// </summary>
    public class MessagesWelcomeConfig : MessagesOnBoardingConfig
    {
        public MessagesWelcomeConfig(DeviceType deviceType) : base(deviceType)
        {
        }
    }

    /// <summary>
    /// The send-transmission button of the inbox.
    /// </summary>
    public class SendTransmissionConfig : MessagesOnBoardingConfig
    {
        public SendTransmissionConfig(DeviceType deviceType) : base(deviceType)
        {
        }
    }

    /// <summary>
    /// The list of messages.
    /// </summary>
    public class MessagesInboxConfig : MessagesOnBoardingConfig
    {
        public MessagesInboxConfig(DeviceType deviceType) : base(deviceType)
        {
        }
    }

    /// <summary>
    /// The in-app notifications among the messages.
    /// </summary>
    public class MessagesInboxInAppConfig : MessagesOnBoardingConfig
    {
        public MessagesInboxInAppConfig(DeviceType deviceType) : base(deviceType)
        {
        }
    }

    /// <summary>
    /// The share button of a message.
    /// </summary>
    public class MessageShareConfig : MessagesOnBoardingConfig
    {
        public MessageShareConfig(DeviceType deviceType) : base(deviceType)
        {
        }
    }
}
