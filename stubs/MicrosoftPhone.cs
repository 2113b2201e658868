// Stand-in for the Windows Phone SDK's Microsoft.Phone types that the sources built here use:
// PageOrientation, the PhoneApplicationFrame that App makes its root visual, the lifetime event
// args of PhoneApplicationService, and the phone store's LicenseInformation.
using System;
using System.Windows;

namespace Microsoft.Phone.Controls
{
    public enum PageOrientation
    {
        Portrait = 1,
        Landscape = 2
    }

    public class PhoneApplicationFrame : UIElement
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Marketplace
{
    public class LicenseInformation
    {
        /// <summary>
        /// There is no store here, so the app is never paid for.
        /// </summary>
        public bool IsTrial()
        {
            return true;
        }
    }
}
