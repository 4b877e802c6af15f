using System.Text;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Localization
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VideoOS.Mobile.TwoStepsVerification.EMailProvider.Localization", typeof(Localization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static string CommonString_Disabled {
            get {
                return ResourceManager.GetString("CommonString_Disabled", resourceCulture);
            }
        }
        
        public static string CommonString_Enabled {
            get {
                return ResourceManager.GetString("CommonString_Enabled", resourceCulture);
            }
        }
        
        public static string DetailsHelperText
        {
            get
            {
                return ResourceManager.GetString("DetailsHelperText", resourceCulture);
            }
        }

        public static string EmptyFieldErrorMessage
        {
            get
            {
                return ResourceManager.GetString("EmptyFieldErrorMessage", resourceCulture);
            }
        }

        public static string lblPassword_Text
        {
            get
            {
                return ResourceManager.GetString("lblPassword_Text", resourceCulture);
            }
        }

        public static string lblSender_Text
        {
            get
            {
                return ResourceManager.GetString("lblSender_Text", resourceCulture);
            }
        }

        public static string lblSMTPServer_Text
        {
            get
            {
                return ResourceManager.GetString("lblSMTPServer_Text", resourceCulture);
            }
        }

        public static string lblSMTPServerPort_Text
        {
            get
            {
                return ResourceManager.GetString("lblSMTPServerPort_Text", resourceCulture);
            }
        }

        public static string lblSubject_Text
        {
            get
            {
                return ResourceManager.GetString("lblSubject_Text", resourceCulture);
            }
        }

        public static string lblText_Text
        {
            get
            {
                return ResourceManager.GetString("lblText_Text", resourceCulture);
            }
        }

        public static string lblUserName_Text
        {
            get
            {
                return ResourceManager.GetString("lblUserName_Text", resourceCulture);
            }
        }

        public static string lblUseSPA_Text
        {
            get
            {
                return ResourceManager.GetString("lblUseSPA_Text", resourceCulture);
            }
        }

        public static string lblUseSSL_Text
        {
            get
            {
                return ResourceManager.GetString("lblUseSSL_Text", resourceCulture);
            }
        }

        public static string msgInvalidInput
        {
            get
            {
                return ResourceManager.GetString("msgInvalidInput", resourceCulture);
            }
        }

        public static string msgMandatoryField
        {
            get
            {
                return ResourceManager.GetString("msgMandatoryField", resourceCulture);
            }
        }

        public static string msgSettingsValidationFailed
        {
            get
            {
                return ResourceManager.GetString("msgSettingsValidationFailed", resourceCulture);
            }
        }

        public static string msgValidationFailed
        {
            get
            {
                return ResourceManager.GetString("msgValidationFailed", resourceCulture);
            }
        }

        public static string ProviderDisplayName
        {
            get
            {
                return ResourceManager.GetString("ProviderDisplayName", resourceCulture);
            }
        }

        public static string txtMessage_Text
        {
            get
            {
                return ResourceManager.GetString("txtMessage_Text", resourceCulture);
            }
        }

        public static string txtSubject_Text
        {
            get
            {
                return ResourceManager.GetString("txtSubject_Text", resourceCulture);
            }
        }
    }
}
