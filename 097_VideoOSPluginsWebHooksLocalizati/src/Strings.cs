namespace VideoOS.Plugins.WebHooks.Localization.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("VideoOS.Plugins.WebHooks.Localization.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ConfigReport_WebhookItemAddressLabel {
            get {
                return ResourceManager.GetString("ConfigReport_WebhookItemAddressLabel", resourceCulture);
            }
        }
        
        public static string ConfigReport_WebhookItemApiVersionLabel {
            get {
                return ResourceManager.GetString("ConfigReport_WebhookItemApiVersionLabel", resourceCulture);
            }
        }
        
        public static string ConfigReport_WebhookItemHasTokenLabel {
            get {
                return ResourceManager.GetString("ConfigReport_WebhookItemHasTokenLabel", resourceCulture);
            }
        }
        
        public static string ConfigReport_WebhookItemHasTokenNoLabel {
            get {
                return ResourceManager.GetString("ConfigReport_WebhookItemHasTokenNoLabel", resourceCulture);
            }
        }
        
        public static string ConfigReport_WebhookItemHasTokenYesLabel {
            get {
                return ResourceManager.GetString("ConfigReport_WebhookItemHasTokenYesLabel", resourceCulture);
            }
        }

        public static string EVS_WebhookActionDefaultText {
            get {
                return ResourceManager.GetString("EVS_WebhookActionDefaultText", resourceCulture);
            }
        }
        
        public static string EVS_WebhookActionDescriptionText {
            get {
                return ResourceManager.GetString("EVS_WebhookActionDescriptionText", resourceCulture);
            }
        }
        
        public static string EVS_WebhookActionName {
            get {
                return ResourceManager.GetString("EVS_WebhookActionName", resourceCulture);
            }
        }
        
        public static string EVS_WebhookActionSelectionText {
            get {
                return ResourceManager.GetString("EVS_WebhookActionSelectionText", resourceCulture);
            }
        }

        public static string MC_ConfirmAllowHttpPopupCaption {
            get {
                return ResourceManager.GetString("MC_ConfirmAllowHttpPopupCaption", resourceCulture);
            }
        }
        
        public static string MC_ConfirmAllowHttpPopupMessage {
            get {
                return ResourceManager.GetString("MC_ConfirmAllowHttpPopupMessage", resourceCulture);
            }
        }
        
        public static string MC_ErrorMessageDublicateItemName {
            get {
                return ResourceManager.GetString("MC_ErrorMessageDublicateItemName", resourceCulture);
            }
        }
        
        public static string MC_ErrorMessageEmptyName {
            get {
                return ResourceManager.GetString("MC_ErrorMessageEmptyName", resourceCulture);
            }
        }
        
        public static string MC_ValidationDialogTitle {
            get {
                return ResourceManager.GetString("MC_ValidationDialogTitle", resourceCulture);
            }
        }

        public static string MC_WebhookItemAddressLabel {
            get {
                return ResourceManager.GetString("MC_WebhookItemAddressLabel", resourceCulture);
            }
        }
        
        public static string MC_WebhookItemApiVersionLabel {
            get {
                return ResourceManager.GetString("MC_WebhookItemApiVersionLabel", resourceCulture);
            }
        }
        
        public static string MC_WebhookItemDefaultName {
            get {
                return ResourceManager.GetString("MC_WebhookItemDefaultName", resourceCulture);
            }
        }
        
        public static string MC_WebhookItemNameLabel {
            get {
                return ResourceManager.GetString("MC_WebhookItemNameLabel", resourceCulture);
            }
        }
        
        public static string MC_WebhookItemTokenLabel {
            get {
                return ResourceManager.GetString("MC_WebhookItemTokenLabel", resourceCulture);
            }
        }
        
        public static string MC_WebhookNodeName {
            get {
                return ResourceManager.GetString("MC_WebhookNodeName", resourceCulture);
            }
        }
        
        public static string MC_WebhooksHttpUsageLabel {
            get {
                return ResourceManager.GetString("MC_WebhooksHttpUsageLabel", resourceCulture);
            }
        }

        public static string MC_WebhooksNodeName {
            get {
                return ResourceManager.GetString("MC_WebhooksNodeName", resourceCulture);
            }
        }
    }
}
