namespace WelveDex.Properties {
    /// <summary>
    ///   The strongly-typed resource class over Localization.resx: the texts the code reads by name.
    /// </summary>
    internal class Localization {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WelveDex.Properties.Localization", typeof(Localization).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Fraction_FromReal_Must_be___0_and___1_ => ResourceManager.GetString("Fraction_FromReal_Must_be___0_and___1_", Culture);
    }
}
