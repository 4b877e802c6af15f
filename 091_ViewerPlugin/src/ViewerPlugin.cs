using System;

namespace ViewerPlugin
{
    /// <summary>
    /// This the base plugin, which must be derived from by any inheriting plugins.
    /// Since ViewerPlugin derives from IViewerPlugin, it can still be considered a plugin.
    /// </summary>
    public class ViewerPlugin : IViewerPlugin
    {
        #region Private Variables

        private string _version;
        private string _name;
        private string _description;
        private string _path;
        private string _author;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates a new instance of ViewerPlugin
        /// </summary>
        public ViewerPlugin()
        {
            // Each instance gets a distinct non-empty name, so IsValid holds until a caller sets
            // Name to null or empty. Example: "Plugin-" followed by a 36-character Guid in the
            // default "D" format.
            _name = string.Format("Plugin-{0}", Guid.NewGuid());
            // Fields start as empty strings rather than null so the getters return non-null until
            // a setter stores null; the setters do not check their value.
            _description = string.Empty;
            _path = string.Empty;
            _author = string.Empty;
            _version = "1.0";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets the name of the plugin
        /// </summary>
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the plugin
        /// </summary>
        public virtual string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Gets or sets the path to the plugin
        /// </summary>
        public virtual string MyPath
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        /// <summary>
        /// Gets or sets the author(s) of the plugin
        /// </summary>
        public virtual string Author
        {
            get
            {
                return _author;
            }
            set
            {
                _author = value;
            }
        }

        /// <summary>
        /// Gets or sets the version of the plugin
        /// </summary>
        public virtual string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// Empty hook; derived plugins override it to do their own start-up work, and
        /// base.Activate() need not be called.
        /// </summary>
        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        public bool IsValid
        {
            get
            {
                // Reads the virtual Name property rather than the field, so an override of Name
                // decides validity. A name of only whitespace still counts as valid.
                return !string.IsNullOrEmpty(Name);
            }
        }

        #endregion
    }

    /// <summary>
    /// The interface exposes only getters, so code holding an IViewerPlugin can read the metadata
    /// but not change it; the setters are reachable only through ViewerPlugin.
    /// </summary>
    public interface IViewerPlugin
    {
        #region Methods

        /// <summary>
        /// Gets the name of the Plugin
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the Description of the Plugin
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the path to the plugin.
        /// </summary>
        string MyPath { get; }

        /// <summary>
        /// Gets the author(s) of the plugin
        /// </summary>
        string Author { get; }

        /// <summary>
        /// Gets the version of the plugin
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Activates the plugin.
        /// </summary>
        void Activate();

        /// <summary>
        /// Deactivates the plugin.
        /// </summary>
        void Deactivate();

        #endregion
    }
}
