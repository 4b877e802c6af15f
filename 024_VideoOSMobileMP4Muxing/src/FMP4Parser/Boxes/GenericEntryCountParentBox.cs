namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Generic entry count box with children support
    /// </summary>
    public class GenericEntryCountParentBox : GenericEntryCountBox
	{
        /// <summary>
        /// Can have children
        /// </summary>
        public override bool CanHaveChildren => true;
        
        /// <summary>
        /// Construct from boxtype
        /// </summary>
        /// <param name="boxType"></param>
        public GenericEntryCountParentBox(string boxType) : base(boxType)
        {

        }

        /// <summary>
        /// Add child and update entry count
        /// </summary>
        /// <param name="child"></param>
        public override void AddChild(IBoxParse child)
        {
            base.AddChild(child);
            // Keeps the stored count in step with the number of children, so it is written
            // correctly.
            EntryCount = (uint)Children.Count;
        }
    }
}
