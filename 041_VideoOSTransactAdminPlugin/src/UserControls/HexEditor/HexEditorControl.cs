namespace VideoOS.Transact.AdminPlugin.UserControls.HexEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Defines a hex editor control that can be used to view/edit binary data.  This user control provides
    /// Hex editor functionality for text data.  Features include highlighting of non-printable (non ascii) characters,
    /// Mark and highlight user definable text strings, mark and highlight a section of text.
    /// </summary>
    public class HexEditorControl : UserControl
    {
        /// <summary>
        /// Gets/Sets the horizontal scroll position.
        /// </summary>
        public int HScrollPosition
        {
            get
            {
                return NativeMethods.GetScrollPos(this.Handle, NativeMethods.SB_HORZ);
            }

            set
            {
                NativeMethods.SetScrollPos(this.Handle, NativeMethods.SB_HORZ, value, true);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets/Sets the vertical scroll position.
        /// </summary>
        public int VScrollPosition
        {
            get
            {
                return NativeMethods.GetScrollPos(this.Handle, NativeMethods.SB_VERT);
            }

            set
            {
                NativeMethods.SetScrollPos(this.Handle, NativeMethods.SB_VERT, value, true);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Provides the filter object of the currently selected filter
        /// </summary>
        public HexEditFilter SelectedFilter
        {
            get
            {
                return this._selectedFilter;
            }

            set
            {
                this._selectedFilter = value;
                this.OnSelectedFilterChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event triggered whenever the selected filter has changed.
        /// </summary>
        public event EventHandler SelectedFilterChange;

        /// <summary>
        /// Provides the encoding of the data in filters.  Needed encoding is different from HexEdor
        /// Encoding.  dataString must have the same encoding as the Filters.
        /// </summary>
        public Encoding FilterEncoding
        {
            get
            {
                return this._encoding;
            }

            set
            {
                this._encoding = value;
            }
        }

        /// <summary>
        /// Gets/Sets the binary data that exist in the editor
        /// </summary>
        public string DataString
        {
            get
            {
                return this._dataString;
            }

            set
            {
                this._dataString = value;
                // New data invalidates any existing selection, and the filter occurrences must be
                // rebuilt, because their positions index into the old string.
                this.SelectedStart = this.SelectedEnd = -1;
                this.ApplyFilters();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets/Sets the flag whether to apply filters to the editor or not.
        /// </summary>
        public bool DrawFilteredData
        {
            get
            {
                return this._drawFilteredData;
            }

            set
            {
                this._drawFilteredData = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// This function will add a filter to the Hex editor if the filter does not already exist.
        /// Filters are inserted into this._filter List to preserve the order in which filters are added.
        /// Note data is not sorted, instead it is placed in fill order.
        /// </summary>
        /// <param name="filter">The new filter</param>
        /// <returns>True: Filter was added, False: Filter not unique (not added).</returns>
        public bool AddFilter(HexEditFilter filter)
        {
            // Filters are unique by their text. A second filter with the same pattern text is
            // refused, whatever its other settings are.
            if (this._filters.Any(f => f.Filter == filter.Filter))
            {
                return false;
            }

            this._filters.Add(filter);
            this.UpdateFilters();
            return true;
        }

        /// <summary>
        /// replace the lines already in the control with new ones.
        /// </summary>
        ///<param name="filters"></param>
        public void ReplaceAllFilters(IEnumerable<HexEditFilter> filters)
        {
            // Duplicate filter texts are not rejected here, unlike in AddFilter.
            this._filters.Clear();
            this._filters.AddRange(filters);
            this.UpdateFilters();
        }

        /// <summary>
        /// Starting index of selected text.
        /// </summary>
        public int SelectFrom
        {
            get
            {
                return Math.Min(this.SelectedStart, this.SelectedEnd);
            }
        }

        /// <summary>
        /// Starting index of selected text.
        /// </summary>
        internal int SelectedStart
        {
            get
            {
                return this._selectedStart;
            }

            set
            {
                this._selectedStart = value;
                this.OnTextSelectedChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ending index of selected text.
        /// </summary>
        internal int SelectedEnd
        {
            get
            {
                return this._selectedEnd;
            }

            set
            {
                this._selectedEnd = value;
                this.OnTextSelectedChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Defines the patterns to signal the end of a user defined section.
        /// </summary>
        [SuppressMessage(
    "Microsoft.Naming",
    "CA1724:TypeNamesShouldNotMatchNamespaces",
    MessageId = "VideoOS.Transact.AdminPlugin.UserControls.HexEditor.HexEditorControl.SetStartPatterns(System.Collections.ObjectModel.Collecti"
    + "on`1<System.String>)",
    Justification = "See FXCop rule. This rule does not apply since we are take advantage of the collection data type and wanted to rename this instance type.")]
        public Collection<Regex> EndPatterns
        {
            get
            {
                return this._endPatterns;
            }

            set
            {
                this._endPatterns = value;
                if (!this.DrawFilteredData)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Defines the patterns to signal the start of a user defined section.
        /// </summary>
        [SuppressMessage(
    "Microsoft.Naming",
    "CA1724:TypeNamesShouldNotMatchNamespaces",
    MessageId = "VideoOS.Transact.AdminPlugin.UserControls.HexEditor.HexEditorControl.SetStartPatterns(System.Collections.ObjectModel.Collecti"
    + "on`1<System.String>)",
    Justification = "See FXCop rule. This rule does not apply since we are take advantage of the collection data type and wanted to rename this instance type.")]
        public Collection<Regex> StartPatterns
        {
            get
            {
                return this._startPatterns;
            }

            set
            {
                this._startPatterns = value;
                if (!this.DrawFilteredData)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Event occurs when the selected text changes.
        /// </summary>
        public event EventHandler SelectedTextChange;

        /// <summary>
        /// Handles the OnTextSelectedChange event.
        /// </summary>
        /// <param name="sender">Source containing event.</param>
        /// <param name="e">Arguments associted with the event.</param>
        protected void OnTextSelectedChange(object sender, EventArgs e)
        {
            if (this.SelectedTextChange != null)
            {
                this.SelectedTextChange(sender, e);
            }
        }

        /// <summary>
        /// Ending index of selected text.
        /// </summary>
        public int SelectTo
        {
            get
            {
                return Math.Max(this.SelectedStart, this.SelectedEnd);
            }
        }

        /// <summary>
        /// Event occurs when the scroll position changes.
        /// </summary>
        public event EventHandler ScrollChange;

        /// <summary>
        /// The currently selected string
        /// </summary>
        public string SelectedString
        {
            get
            {
                // make sure we're not allowing them to select the end of the string as this isn't valid
                if ((this.SelectedStart == -1) || (this.SelectedEnd == -1) || (this.SelectFrom >= (this.DataString.Length - 1)))
                {
                    return string.Empty;
                }

                // SelectFrom and SelectTo are inclusive indexes, so the length is the difference
                // plus one.
                return this.DataString.Substring(this.SelectFrom, (this.SelectTo - this.SelectFrom) + 1);
            }
        }

        /// <summary>
        /// Gets the height of a text line.
        /// </summary>
        public int LineHeight
        {
            get
            {
                return this._lineHeight;
            }
        }

        /// <summary>
        /// Sets the font
        /// </summary>
        public new Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
                // The line height is the font height plus 2 pixels. Both the hit testing and the
                // scroll size depend on this value and on _charWidth, so changing the font
                // re-derives both.
                this._lineHeight = (int)(Font.GetHeight() + 2);

                Graphics g = CreateGraphics();
                // Measures 1000 characters and divides by 1000 to get an average per-character
                // width without rounding loss, then adds 2 pixels of padding. For example, a
                // measured width of 7000 gives 7 + 2 = 9.
                this._charWidth = ((int)g.MeasureString(new string('W', 1000), this.Font).Width / 1000) + 2;
                g.Dispose();

                this.Invalidate();
            }
        }

        /// <summary>
        /// Constructs a new instance of a hex editor control
        /// </summary>
        public HexEditorControl()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // The Font setter has to run in the constructor so that _lineHeight and _charWidth are
            // non-zero before any paint or hit test divides by them.
            this.Font = new Font("Arial", 8, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._filterComparer = new FilterComparer();
        }

        /// <summary>
        /// Constructs a new instance of a hex editor control.
        /// </summary>
        public HexEditorControl(IComparer<HexEditFilter> filterComparer)
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.Font = new Font("Arial", 8, FontStyle.Regular, GraphicsUnit.Point, 0);
            if (filterComparer != null)
            {
                this._filterComparer = filterComparer;
                return;
            }

            // A null comparer is rejected because UpdateFilters sorts with it.
            throw new ArgumentException("Filter comparer can not be null.");
        }

        /// <summary>
        /// Window message proc used for detecting mouse wheel and scroll bar movements.
        /// </summary>
        /// <param name="m">The current OS message.</param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // The base message handling runs first, so the scroll position is already updated when
            // listeners read it.
            if ((m.Msg == NativeMethods.WM_VSCROLL) || (m.Msg == NativeMethods.WM_HSCROLL) || (m.Msg == NativeMethods.WM_MOUSEWHEEL))
            {
                this.OnScrollChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/Sets the current scroll position
        /// </summary>
        public Point ScrollPosition
        {
            get
            {
                return new Point(this.HScrollPosition, this.VScrollPosition);
            }

            set
            {
                NativeMethods.SetScrollPos(this.Handle, NativeMethods.SB_HORZ, value.X, true);
                NativeMethods.SetScrollPos(this.Handle, NativeMethods.SB_VERT, value.Y, true);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets/Sets the filter sort object.  This object will be used when sorting the filter list.
        /// </summary>
        public IComparer<HexEditFilter> FilterComparer
        {
            get
            {
                return _filterComparer;
            }

            set
            {
                _filterComparer = value;
            }
        }

        /// <summary>
        /// Handles the OnSelectedFilterChange event.
        /// </summary>
        /// <param name="sender">Object containing the event.</param>
        /// <param name="e">Arguments to the event.</param>
        protected void OnSelectedFilterChange(object sender, EventArgs e)
        {
            if (this.SelectedFilterChange != null)
            {
                this.SelectedFilterChange(sender, e);
            }
        }

        /// <summary>
        /// This function will update the filter use list
        /// </summary>
        public void UpdateFilters()
        {
            ////sort the filters
            this._filters.Sort(_filterComparer);
            this.ApplyFilters();
            this.Invalidate();
        }

        /// <summary>
        /// This function will convert a screen point to an character index into the dataString object.
        /// </summary>
        /// <param name="x">Screen X coordinate</param>
        /// <param name="y">Screen Y coordinate</param>
        /// <returns>Character index</returns>
        public int IndexFromScreenPosition(int x, int y)
        {
            if (x < 0)
            {
                x = 0;
            }

            if (y < 0)
            {
                y = 0;
            }

            ////this count including the current line
            int lineCount = ((y - this._yBase) / this._lineHeight);

            ////char count per line
            int charCount = (x - this._xBase) / this._charWidth;

            ////too big
            if (lineCount >= this._lineCount)
            {
                return this.DataString.Length - 1;
            }

            ////first line?
            if (lineCount == 0)
            {
                return charCount;
            }

            int currentLine = 1;

            ////iterate through each filter skipping lines until we're at the correct line
            int filterIndex = -1;
            // Walks the filter occurrences in data order, counting new-line filters until the
            // requested row is reached. The result is the index just after the new-line filter
            // that begins that row, plus the column.
            while ((null != this._filterUseList) && (currentLine <= lineCount))
            {
                filterIndex++;
                if (((FilterUse)_filterUseList[filterIndex]).Filter.IsNewLine)
                {
                    currentLine++;
                }
            }

            if (-1 == filterIndex)
            {
                return 0;
            }

            // Example: if a new-line filter ends at index 9, row 1 starts at index 10, so column 3
            // on that row maps to index 13.
            return ((FilterUse)_filterUseList[filterIndex]).End + 1 + charCount;
        }

        /// <summary>
        /// Handles the OnScrollChange event.
        /// </summary>
        /// <param name="sender">Source containing event.</param>
        /// <param name="e">Arguments associted with the event.</param>
        protected void OnScrollChange(object sender, EventArgs e)
        {
            if (this.ScrollChange != null)
            {
                this.ScrollChange(sender, e);
            }
        }

        /// <summary>
        /// Proper clean up of created objects.
        /// </summary>
        /// <param name="disposing">Whether to run dispose or finalize the object.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this._filterBrush != null)
                {
                    this._filterBrush.Dispose();
                }

                if (this._newLineBrush != null)
                {
                    this._newLineBrush.Dispose();
                }

                if (this._smallFont != null)
                {
                    this._smallFont.Dispose();
                }

                if (this._substitutionBrush != null)
                {
                    this._substitutionBrush.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Performs window specific initilization.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = Color.White;
            this.Font = new Font("Courier New", 8, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "HexEditor";
            this.Size = new Size(296, 232);
            this.MouseUp += new MouseEventHandler(this.HexEditor_MouseUp);
            this.Paint += new PaintEventHandler(this.HexEditor_Paint);
            this.MouseMove += new MouseEventHandler(this.HexEditor_MouseMove);
            this.MouseDown += new MouseEventHandler(this.HexEditor_MouseDown);
        }

        /// <summary>
        /// Handles the Hex Eidtor paint event
        /// </summary>
        /// <param name="sender">Object containing event.</param>
        /// <param name="e">Arguments related to event.</param>
        private void HexEditor_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder3D(e.Graphics, 0, 0, this.Width, this.Height, Border3DStyle.SunkenInner, Border3DSide.All);
            // The bitmap is 2 pixels smaller than the client area so the 3D border drawn at the
            // edges stays visible once the bitmap is blitted at (1,1).
            using (Bitmap memoryBitmap = new Bitmap(this.ClientSize.Width - 2, this.ClientSize.Height - 2))
            {
                Graphics memoryGraphics = Graphics.FromImage(memoryBitmap);
                // When the scroll position has moved, the cached origin is refreshed and a repaint
                // is requested. The frame being painted still uses the new origin because the
                // assignment happens before drawing.
                if ((this._xBase != -this.HScrollPosition) || (this._yBase != -this.VScrollPosition))
                {
                    this._xBase = -this.HScrollPosition;
                    this._yBase = -this.VScrollPosition;
                    this.Invalidate();
                }

                memoryGraphics.FillRectangle(SystemBrushes.Window, 0, 0, this.Width, this.Height);

                // With no start patterns, every character is drawn as started. Once start patterns
                // are set, text stays grey until one of them matches a slice.
                bool isStarted = true;
                if (null != this._startPatterns)
                {
                    isStarted = false;
                }

                float x = (float)this._xBase;
                float y = (float)this._yBase;

                int stringEnd = this.DataString.Length;

                ////keeps track of where we should be drawing a filter
                int currFilter = 0;
                if (this._filterUseList.Count > 0)
                {
                    stringEnd = ((FilterUse)_filterUseList[currFilter]).Start;
                }

                // The loop index is advanced inside the body as well as by the loop header, so
                // after each block i points at the last character drawn and the header's i++ moves
                // to the next one. For example, a slice of 5 plain characters at index 0 leaves i
                // at 4, and the header moves it to 5.
                for (int i = 0; i < this.DataString.Length; i++)
                {
                    ////non filtered data?
                    if (i < stringEnd)
                    {
                        // The slice runs from the current index up to the next filter occurrence,
                        // or to the end of the data, and the start and end patterns are tested
                        // against that whole slice, not against a single line.
                        string line = this.DataString.Substring(i, stringEnd - i);

                        ////look for start string
                        if ((null != this._startPatterns) && IsMatch(this._startPatterns, line))
                        {
                            memoryGraphics.DrawLine(Pens.Black, 0, y, this.Width, y);
                            isStarted = true;
                        }

                        ////draw before select string
                        if (this.SelectFrom > i)
                        {
                            int len = Math.Min(this.SelectFrom, stringEnd) - i;
                            this.DrawString(memoryGraphics, this.DataString.Substring(i, len), ref x, ref y, false, isStarted);
                            i += len;
                        }

                        ////draw select string
                        if (i == this.SelectFrom)
                        {
                            // The selection is never allowed to span a filter occurrence, because
                            // the mouse handlers clear it when one lies in range. So the selected
                            // range fits inside the current unfiltered slice.
                            int len = (this.SelectTo - this.SelectFrom) + 1;
                            this.DrawString(memoryGraphics, this.DataString.Substring(i, len), ref x, ref y, true, isStarted);
                            i += len;
                        }

                        ////draw after select string
                        if (i < stringEnd)
                        {
                            int len = (Math.Min(stringEnd, this.DataString.Length)) - i;
                            this.DrawString(memoryGraphics, this.DataString.Substring(i, len), ref x, ref y, false, isStarted);
                            i += len;
                        }

                        ////look for end string
                        if (isStarted && (null != this._startPatterns) && (null != this._endPatterns) && IsMatch(this._endPatterns, line))
                        {
                            memoryGraphics.DrawLine(Pens.Black, 0, y + this._lineHeight, this.Width, y + this._lineHeight);
                            isStarted = false;
                        }

                        i--;
                    }
                    else
                    {
                        // Once i reaches stringEnd, it sits at the start of the next filter
                        // occurrence, so currFilter always indexes a valid entry here.
                        HexEditFilter filter = ((FilterUse)this._filterUseList[currFilter]).Filter;
                        this.DrawFilter(memoryGraphics, filter, ref x, ref y, isStarted);

                        // Skips the characters covered by the filter. Combined with the loop's own
                        // i++, the next character after the filter is visited next.
                        i += filter.Length - 1;

                        currFilter++;

                        ////more filters?
                        if (currFilter < this._filterUseList.Count)
                        {
                            stringEnd = ((FilterUse)_filterUseList[currFilter]).Start;
                        }
                        else
                        {
                            stringEnd = this.DataString.Length;
                        }
                    }
                }

                ////draw buffer
                e.Graphics.DrawImageUnscaled(memoryBitmap, 1, 1);
            }
        }

        /// <summary>
        /// Draws a filter
        /// </summary>
        /// <param name="g">GDI graphics object</param>
        /// <param name="filter">Filter to draw</param>
        /// <param name="x">X coordinate to draw filter</param>
        /// <param name="y">Y coordinate to draw filter</param>
        /// <param name="isStarted">Whether this filter is still draw (or part of ending string)</param>
        private void DrawFilter(Graphics g, HexEditFilter filter, ref float x, ref float y, bool isStarted)
        {
            Brush filterIndicate = this._filterBrush;

            // New-line filters always move drawing to the start of the next row, even when their
            // text is hidden. Only the highlighting and the text depend on DrawFilteredData.
            if (filter.IsNewLine)
            {
                if (this.DrawFilteredData)
                {
                    filterIndicate = this._newLineBrush;

                    ////let user know region highlighted
                    g.FillRectangle(filterIndicate, x, y + 1, _charWidth * filter.Filter.Length, _lineHeight - 2);
                    this.DrawString(g, filter.Filter, ref x, ref y, false, isStarted);
                }

                y += this._lineHeight;
                x = this._xBase;
            }
            else if (filter.IsSubstitution)
            {
                if (this.DrawFilteredData)
                {
                    filterIndicate = this._substitutionBrush;

                    ////let user know region highlighted
                    g.FillRectangle(filterIndicate, x, y + 1, _charWidth * filter.Filter.Length, _lineHeight - 2);
                    this.DrawString(g, filter.Filter, ref x, ref y, false, isStarted);
                }
                else
                {
                    // In raw view a substitution filter shows its replacement text in place of the
                    // matched bytes.
                    this.DrawString(g, filter.Substitution, ref x, ref y, false, isStarted);
                }
            }
            else
            {
                if (this.DrawFilteredData)
                {
                    ////let user know region highlighted
                    g.FillRectangle(filterIndicate, x, y + 1, _charWidth * filter.Filter.Length, _lineHeight - 2);
                    this.DrawString(g, filter.Filter, ref x, ref y, false, isStarted);
                }
            }
        }

        /// <summary>
        /// Simply draw the string to the point
        /// </summary>
        /// <param name="g">GDI graphics object</param>
        /// <param name="s">String to draw</param>
        /// <param name="x">X coordinate to draw string</param>
        /// <param name="y">Y coordinate to draw string</param>
        /// <param name="selected">Whether the string is selected or not</param>
        /// <param name="isStarted">Whether this is part of the starting string.</param>
        private void DrawString(Graphics g, string s, ref float x, ref float y, bool selected, bool isStarted)
        {
            for (int i = 0; i < s.Length; i++)
            {
                char c = s.ToCharArray()[i];

                ////non printable character?
                if (char.IsControl(c))
                {
                    string u = string.Format(CultureInfo.InvariantCulture, "{0:x}", Convert.ToInt16(c));

                    if (u.Length == 1)
                    {
                        u = "0" + u;
                    }

                    if (selected)
                    {
                        ////let user know field is selected
                        g.FillRectangle(SystemBrushes.Highlight, new RectangleF(x, y, this._charWidth, this._lineHeight));
                    }

                    RectangleF r = new RectangleF(x, y, this._charWidth, this._lineHeight);
                    // Inflating by a negative amount shrinks the box vertically so that it is
                    // roughly square. For example, with a width of 9 and a height of 14, (9-14)/2
                    // = -2 trims 2 pixels from the top and from the bottom.
                    r.Inflate(0, (this._charWidth - this._lineHeight) / 2);
                    DrawRoundRect(g, Pens.DarkCyan, r.Left, r.Top, r.Width - 1, r.Height, 2);

                    r = new RectangleF(x - 1, y, this._charWidth, this._lineHeight);
                    g.DrawString(u, this._smallFont, Brushes.DarkCyan, r, _smallStringFormat);
                }
                else
                {
                    Brush textBrush = SystemBrushes.WindowText;
                    ////we have a starting string and haven't matched it yet
                    if (isStarted == false)
                    {
                        textBrush = Brushes.LightGray;
                    }

                    if (selected)
                    {
                        textBrush = SystemBrushes.HighlightText;

                        ////let user know field is selected
                        g.FillRectangle(SystemBrushes.Highlight, new RectangleF(x, y, _charWidth, _lineHeight));
                    }

                    g.DrawString(c.ToString(), Font, textBrush, new RectangleF(x, y, this._charWidth, this._lineHeight), _textStringFormat);
                }

                x += this._charWidth;
            }
        }

        /// <summary>
        /// This function draws the rounded rect around a special character.
        /// </summary>
        /// <param name="g">graphics object</param>
        /// <param name="p">pen to draw the rect</param>
        /// <param name="x">Left side of our rect</param>
        /// <param name="y">Top side of our rect</param>
        /// <param name="width">Width of our rect</param>
        /// <param name="height">Height rf our rect</param>
        /// <param name="radius">Radius of the rounded corners.</param>
        private static void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                CreateRoundPath(gp, x, y, width, height, radius);
                g.DrawPath(p, gp);
            }
        }

        /// <summary>
        /// This function defines the graphics path
        /// </summary>
        /// <param name="gp">The graphics path object to build</param>
        /// <param name="x">Top</param>
        /// <param name="y">Left</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        /// <param name="radius">Radius of the rounded corner</param>
        private static void CreateRoundPath(GraphicsPath gp, float x, float y, float width, float height, float radius)
        {
            gp.AddLine(x + radius, y, (x + width) - (radius * 2), y);   // Line
            gp.AddArc((x + width) - (radius * 2), y, radius * 2, radius * 2, 270, 90); // Corner
            gp.AddLine(x + width, y + radius, x + width, (y + height) - (radius * 2)); // Line
            gp.AddArc((x + width) - (radius * 2), (y + height) - (radius * 2), radius * 2, radius * 2, 0, 90); // Corner
            gp.AddLine((x + width) - (radius * 2), y + height, x + radius, y + height); // Line
            gp.AddArc(x, (y + height) - (radius * 2), radius * 2, radius * 2, 90, 90); // Corner
            gp.AddLine(x, (y + height) - (radius * 2), x, y + radius); // Line
            gp.AddArc(x, y, radius * 2, radius * 2, 180, 90); // Corner
            gp.CloseFigure();   // Close off the shape
        }

        /// <summary>
        /// This function will test to see if a particular string is a match to one of the defined
        /// regex patterns defined.
        /// </summary>
        /// <param name="patterns">Controls which regex patterns to check against.</param>
        /// <param name="line">The line to check against the patterns</param>
        /// <returns>True: If the line is a match, False: No match.</returns>
        private static bool IsMatch(Collection<Regex> patterns, string line)
        {
            foreach (Regex r in patterns)
            {
                if ((null != r) && r.IsMatch(line))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This function applies the hex filters to the data string.  This
        /// function identifies filters used in the data.  HexEditor uses
        /// The FilterUseList to draw hex filters instead of the filter list
        /// this allows the same filter to be used 10 times in the data blob.
        /// </summary>
        private void ApplyFilters()
        {
            this._filterUseList.Clear();

            // Scans each position in turn, and at most one filter occurrence is recorded per
            // position. After a match, the scan skips past the matched text, so occurrences never
            // overlap and stay in ascending order of Start.
            for (int i = 0; i < this.DataString.Length; i++)
            {
                foreach (HexEditFilter f in this._filters)
                {
                    if ((this.DataString.Length >= (i + f.Length)) && (this.DataString.Substring(i, f.Length) == f.Filter))
                    {
                        this._filterUseList.Add(new FilterUse(i, f));

                        // Jumps to the last matched character, and the loop's i++ then moves to
                        // the first character after the match.
                        i += f.Length - 1;
                        break;
                    }
                }
            }

            ////apply scroll bars

            ////first reset variables
            this._lineCount = 1;
            this._maxLineLength = 0;
            int lineStart = 0;

            int i2 = 0;
            while ((null != this._filterUseList) && (i2 < this._filterUseList.Count))
            {
                FilterUse fu = (FilterUse)this._filterUseList[i2];
                if (fu.Filter.IsNewLine)
                {
                    this._lineCount++;
                    this._maxLineLength = Math.Max(fu.End - lineStart, this._maxLineLength);
                    // The next row is measured from the End of this new-line filter.
                    lineStart = fu.End;
                    i2++;
                }
                else
                {
                    i2++;
                }
            }

            ////last line length
            this._maxLineLength = Math.Max(this.DataString.Length - lineStart, this._maxLineLength);

            ////apply settings for auto scroll
            AutoScrollMinSize = new Size((this._charWidth * this._maxLineLength) + 5, this._lineHeight * this._lineCount);

            this.AdjustScrollPos();
        }

        /// <summary>
        /// This function will adjust the scroll bar so that it won't be scrolled beyond the range
        /// of the actual window.
        /// </summary>
        private void AdjustScrollPos()
        {
            // Any exception while setting the scroll position is deliberately swallowed.
            try
            {
                Point currPos = this.ScrollPosition;

                int maxX = this._charWidth * this._maxLineLength;
                int maxY = this._lineHeight * this._lineCount;

                int adjX = 0;
                // If the content fits the control's width or height, that scroll axis is reset to
                // 0. Otherwise the current position is kept, capped at the content size.
                if (maxX > this.Width)
                {
                    adjX = Math.Min(maxX, currPos.X);
                }

                int adjY = 0;
                if (maxY > this.Height)
                {
                    adjY = Math.Min(maxY, currPos.Y);
                }

                Point newScroll = new Point(adjX, adjY);
                this.ScrollPosition = newScroll;
            }
            catch
            {
                ////ignore invalid assignment.
            }
        }

        /// <summary>
        /// This function determines whether a particular filter exist within the from and to index
        /// into the dataString object.
        /// </summary>
        /// <param name="from">Start look for filter at this index</param>
        /// <param name="to">Finish looking for filter at this index</param>
        /// <returns>True: If a filter exist in the range, False: No filter exist in range</returns>
        private bool IsAFilterInRange(int from, int to)
        {
            ////iterate through all the filters
            foreach (FilterUse filterUse in this._filterUseList)
            {
                ////is the filter within the range?
                if (((filterUse.Start >= from) && (filterUse.Start <= to)) ||
                    ((filterUse.End >= from) && (filterUse.End <= to)) ||
                    ((filterUse.Start < from) && (filterUse.End > to)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This function returns the filter at a particular index.
        /// </summary>
        /// <param name="index">Search for a filter at this index</param>
        /// <returns>Found filter if exist, null otherwise</returns>
        private HexEditFilter GetUsedFilter(int index)
        {
            ////iterate through all the filters
            foreach (FilterUse fu in this._filterUseList)
            {
                ////is the filter within the range?
                if ((fu.Start <= index) && (fu.End >= index))
                {
                    return fu.Filter;
                }
            }

            return null;
        }

        #region Event Handlers

        /// <summary>
        /// Handles the mouse down event.  This function reset the selected text and indicates when
        /// the mouse is down.
        /// </summary>
        /// <param name="sender">The window containing the event.</param>
        /// <param name="e">Additional arguments for the mouse event.</param>
        private void HexEditor_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && this.DrawFilteredData)
            {
                this.SelectedStart = -1;
                this.SelectedEnd = -1;
                this._mouseDown = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Resposible for handling mouse move events.  This function detects when text
        /// has been selected.  To detect selected text the user must hold down the left
        /// mouse button on the previous character, move to the next characters and
        /// release mouse button.
        /// </summary>
        /// <param name="sender">The window that triggered the event.</param>
        /// <param name="e">Additional event information</param>
        private void HexEditor_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._mouseDown && this.DrawFilteredData)
            {
                int index = this.IndexFromScreenPosition(e.X, e.Y);
                if (index < 0)
                {
                    return;
                }

                // Keeps the index inside the data when the mouse is beyond the last character.
                if (index >= this.DataString.Length)
                {
                    index = this.DataString.Length - 1;
                }

                ////is a filter in this range?  if so we don't let the selection go though the filter
                if (((this.SelectedStart != -1) && this.IsAFilterInRange(this.SelectedStart, index)) ||
                    this.IsAFilterInRange(index, index))
                {
                    this.SelectedStart = -1;
                    this.SelectedEnd = -1;
                    this.Invalidate();
                    return;
                }

                if (this.SelectedStart == -1)
                {
                    this.SelectedStart = index;
                    this.SelectedEnd = index;
                    this.Invalidate();
                    return;
                }

                if (this.SelectedEnd != index)
                {
                    this.SelectedEnd = index;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Resposible for handling mouse up events.  Essentially, this function finalizes
        /// the text selection.
        /// </summary>
        /// <param name="sender">The window that triggered the event.</param>
        /// <param name="e">Additional event information</param>
        private void HexEditor_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.DrawFilteredData)
            {
                this._mouseDown = false;

                int index = this.IndexFromScreenPosition(e.X, e.Y);

                // On release, the filter under the pointer becomes SelectedFilter, or null if
                // there is none, which raises SelectedFilterChange every time.
                HexEditFilter from = this.GetUsedFilter(index);
                this.SelectedFilter = from;
            }
        }

        #endregion  // Event Handlers

        /// <summary>
        /// Defines the shared string format object used to format small text.
        /// </summary>
        private static readonly StringFormat _smallStringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

        /// <summary>
        /// Defines the shared string format object used to format sample text.
        /// </summary>
        private static readonly StringFormat _textStringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };

        /// <summary>
        /// Container of the components used by this control.
        /// </summary>
        private Container components;

        /// <summary>
        /// This is the text representation of the binary data blob.
        /// </summary>
        private string _dataString = string.Empty;

        /// <summary>
        /// Defines the dynamic list of hext filters.
        /// </summary>
        private List<HexEditFilter> _filters = new List<HexEditFilter>();

        /// <summary>
        /// Specifies the encoding of the filter data.  The encoding of the filter
        /// is different then the HexEditor Encoding.
        /// </summary>
        private Encoding _encoding = Encoding.GetEncoding(865);

        /// <summary>
        /// Starting index of selected text.
        /// </summary>
        private int _selectedStart = -1;

        /// <summary>
        /// Ending index of selected text.
        /// </summary>
        private int _selectedEnd = -1;

        /// <summary>
        /// Height of a text string.
        /// </summary>
        private int _lineHeight;

        /// <summary>
        /// Width of a text character.
        /// </summary>
        private int _charWidth;

        /// <summary>
        /// Defines the smallest font on the system
        /// </summary>
        private Font _smallFont = new Font("Small Font", 5, FontStyle.Regular, GraphicsUnit.Point, 0);

        /// <summary>
        /// Draws this brush when a identified binary filter is found
        /// </summary>
        private readonly Brush _filterBrush = new SolidBrush(Color.FromArgb(64, 255, 0, 0));

        /// <summary>
        /// Draws this brush when a identified substitution binary filter is found
        /// </summary>
        private readonly Brush _substitutionBrush = new SolidBrush(Color.FromArgb(64, 0, 255, 0));

        /// <summary>
        /// Draws this brush when a identified new line binary filter is found
        /// </summary>
        private readonly Brush _newLineBrush = new SolidBrush(Color.FromArgb(64, 0, 0, 255));

        /// <summary>
        /// Contains a list of filters used (was found in the binary data)
        /// </summary>
        private ArrayList _filterUseList = new ArrayList();

        /// <summary>
        /// Total number of lines in the viewer
        /// </summary>
        private int _lineCount;

        /// <summary>
        /// Defines the total length of the longest line length
        /// </summary>
        private int _maxLineLength;

        /// <summary>
        /// This variable identifies the current left of the current view pane.
        /// </summary>
        private int _xBase;

        /// <summary>
        /// This variable identifies the top of the current view pane.
        /// </summary>
        private int _yBase;

        /// <summary>
        /// This flag indicates that the mouse button is down.  This is used
        /// when highlighting text to be selected.
        /// </summary>
        private bool _mouseDown;

        /// <summary>
        /// Identifies the last selected filter
        /// </summary>
        private HexEditFilter _selectedFilter;

        /// <summary>
        /// Identifies the end patterns
        /// </summary>
        private Collection<Regex> _endPatterns;

        /// <summary>
        /// Identifies the start patterns
        /// </summary>
        private Collection<Regex> _startPatterns;

        /// <summary>
        /// Defines the sort for the filters.
        /// </summary>
        private IComparer<HexEditFilter> _filterComparer;

        /// <summary>
        /// This flag determins whether or not we should draw the data based upon our filters
        /// or just display the raw data in the artifact.
        /// </summary>
        private bool _drawFilteredData = true;

        /// <summary>
        /// This private class contains the native method defintions used in this user control.
        /// </summary>
        private class NativeMethods
        {
            /// <summary>
            /// Scroll bar identifier for the horizontal scroll bar.
            /// </summary>
            public const int SB_HORZ = 0x0;

            /// <summary>
            /// Scroll bar identifier for the vertical scroll bar.
            /// </summary>
            public const int SB_VERT = 0x1;

            /// <summary>
            /// Operating system message specifying vertical scroll window event.
            /// </summary>
            public const int WM_VSCROLL = 0x115;

            /// <summary>
            /// Operating system message specifying horizontal scroll window event.
            /// </summary>
            public const int WM_HSCROLL = 0x114;

            /// <summary>
            /// Operating system message specifying mouse wheel event.
            /// </summary>
            public const int WM_MOUSEWHEEL = 0x20A;

            /// <summary>
            /// Sets a scroll bar's position.
            /// </summary>
            /// <param name="hWnd">A handle to a scroll bar control or a window with a standard scroll bar</param>
            /// <param name="nBar">The value that specifies the scroll bar to be set. </param>
            /// <param name="nPos">The new position of the scroll box.</param>
            /// <param name="bRedraw">The redraw flag.</param>
            /// <returns>If the function succeeds (the previous position), the return value is the previous position of the scroll box</returns>
            [DllImport("user32.dll")]
            public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, [MarshalAs(UnmanagedType.Bool)] bool bRedraw);

            /// <summary>
            /// Retrieve the current position of a scroll box. 
            /// </summary>
            /// <param name="hWnd">A handle to a scroll bar control or a window with a standard scroll bar</param>
            /// <param name="nBar">is the value that specifies the scroll bar to be examined.</param>
            /// <returns>If the function succeeds, the return value is the current position of the scroll box, otherwise, the return value is zero.</returns>
            [DllImport("user32.dll")]
            public static extern int GetScrollPos(IntPtr hWnd, int nBar);

            /// <summary>
            /// Prevents default instantiation.
            /// </summary>
            private NativeMethods()
            {
            }
        }
    }
}
