using System;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid
{
    [Flags]
    public enum LECharacteristicProperties
    {
        /// <summary>The characteristic is broadcastable.</summary>
        Broadcast = 1,
        /// <summary>The characteristic is readable.</summary>
        Read = 2,
        /// <summary>The characteristic can be written without response.</summary>
        WriteWithoutResponse = 4,
        /// <summary>The characteristic can be written.</summary>
        Write = 8,
        /// <summary>The characteristic supports notification.</summary>
        Notify = 16, // 0x00000010
        /// <summary>The characteristic supports indication.</summary>
        Indicate = 32, // 0x00000020
        /// <summary>The characteristic supports write with signature.</summary>
        AuthenticatedSignedWrites = 64, // 0x00000040
        /// <summary>Additional characteristic properties are defined.</summary>
        ExtendedProperties = 128, // 0x00000080
        /// <summary>Write with encryption required but key size isn't verified to ensure strength</summary>
        NotifyEncryptionRequired = 256, // 0x00000100
        /// <summary>Write with encryption required but key size isn't verified to ensure strength</summary>
        IndicateEncryptionRequired = 512, // 0x00000200
    }
        }
