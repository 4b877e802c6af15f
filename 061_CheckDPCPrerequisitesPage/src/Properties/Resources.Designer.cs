namespace CheckDPCPrerequisitesPage.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CheckDPCPrerequisitesPage.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string StringCheckBoxAccept
        {
            get
            {
                return ResourceManager.GetString("StringCheckBoxAccept", resourceCulture);
            }
        }

        internal static string StringCheckCamerasHere
        {
            get
            {
                return ResourceManager.GetString("StringCheckCamerasHere", resourceCulture);
            }
        }

        internal static string StringDownloadHere
        {
            get
            {
                return ResourceManager.GetString("StringDownloadHere", resourceCulture);
            }
        }

        internal static string StringHeading
        {
            get
            {
                return ResourceManager.GetString("StringHeading", resourceCulture);
            }
        }

        internal static string StringNextAction
        {
            get
            {
                return ResourceManager.GetString("StringNextAction", resourceCulture);
            }
        }

        internal static string StringReason
        {
            get
            {
                return ResourceManager.GetString("StringReason", resourceCulture);
            }
        }

        internal static string WarningPageBodyDetails
        {
            get
            {
                return ResourceManager.GetString("WarningPageBodyDetails", resourceCulture);
            }
        }

        internal static string WarningPageBodySubsection
        {
            get
            {
                return ResourceManager.GetString("WarningPageBodySubsection", resourceCulture);
            }
        }

        internal static string WarningPageDevicePackPage
        {
            get
            {
                return ResourceManager.GetString("WarningPageDevicePackPage", resourceCulture);
            }
        }

        internal static string WarningPageDownloadPage
        {
            get
            {
                return ResourceManager.GetString("WarningPageDownloadPage", resourceCulture);
            }
        }

        internal static string WarningPageHeadingDetails
        {
            get
            {
                return ResourceManager.GetString("WarningPageHeadingDetails", resourceCulture);
            }
        }

        internal static string WarningPageHeadingSubsection
        {
            get
            {
                return ResourceManager.GetString("WarningPageHeadingSubsection", resourceCulture);
            }
        }
    }
}
