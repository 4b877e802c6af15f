namespace WelveDex.Wrappers {
    /// <summary>
    /// Questa classe rappresenta il navigatore del tree delle parti
    /// </summary>
    public class Navigator {

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="tree"></param>
        public Navigator(global::WelveDex.UserControls.PartsTreeControl tree) {
            // Tree has only a getter and is set here, so a Navigator stays bound to one parts tree
            // for its whole life.
            Tree = tree;
        }

        /// <summary>
        /// Ctl del tree
        /// </summary>
        public global::WelveDex.UserControls.PartsTreeControl Tree {
            get;
        }

    } //End Navigator
}
