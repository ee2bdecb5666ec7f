// Stand-in for CommunityToolkit.Maui: when a ValidationBehavior validates.
using System;

namespace CommunityToolkit.Maui.Behaviors
{
    [Flags]
    public enum ValidationFlags
    {
        /// <summary>Validate when the behavior is attached to its element.</summary>
        ValidateOnAttaching = 1,

        /// <summary>Validate when the element gets the focus.</summary>
        ValidateOnFocusing = 2,

        /// <summary>Validate when the element loses the focus.</summary>
        ValidateOnUnfocusing = 4,

        /// <summary>Validate each time the element's text changes.</summary>
        ValidateOnValueChanged = 8,
    }
}
