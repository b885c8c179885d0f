/*
 * Extends a double-buffered list view so that cells can be edited in place through a borderless
 * text box laid over the clicked cell, and column headers can be renamed by choosing from a list
 * box shown under the header. A mouse down records the point and the item under it, and the click
 * that follows uses them to find the column and place the editor. When the editor loses focus, its
 * text is written back into that cell. A header choice renames the column, clears the same name
 * from the other columns and raises ColumnNameChanged. WndProc compares the scroll position before
 * and after each message and raises a private scroll event, which moves both overlays.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Branevik.Gui {
    /**
      * @brief  A list view that can have editable text fields.
      *
      *  This function allows string data to be inputted into the cells.  The user can also define
      *  that the columns have a dropdown of choices the cell can be set to.
      */
    public class EditableListView : DoubleBufferedListView {

        #region MEMBERS

        /// <summary> Class representing arguments for a scroll event. </summary>
        private class ScrollEventArgs : EventArgs {

            /// <summary> Offset delta X. </summary>
            public readonly int OffsetX;

            /// <summary> Offset delta Y. </summary>
            public readonly int OffsetY;

            /// <summary>
            /// Class constructor.
            /// </summary>
            public ScrollEventArgs(int offsetX, int offsetY) {
                // The offsets are differences of GetScrollPos values, new minus old, so positive
                // values mean the list moved right or down. The scroll handler treats OffsetX as
                // pixels and OffsetY as rows.
                this.OffsetX = offsetX;
                this.OffsetY = offsetY;
            }
        }

        /// <summary> A delegate for scroll events. </summary>
        private delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

        /// <summary> A class representing the arguments for an event when the
        /// name of an observable object changes. </summary>
        public class ColumnNameChangedEventArgs : EventArgs {

            /// <summary> The new column name. </summary>
            public readonly string ColumnName;

            /// <summary>
            /// Class constructor.
            /// </summary>
            /// <param name="columnName">  The new column name. </param>
            public ColumnNameChangedEventArgs(string columnName) {
                // Holds the text just given to the column, which is the default column text when
                // the first list box entry was chosen.
                this.ColumnName = columnName;
            }
        }

        /// <summary> Delegate for an observable object namechanged event. </summary>
        public delegate void ColumnNameChangedEventHandler(object sender, 
            ColumnNameChangedEventArgs e);

        /// <summary> Event triggered when a column name has changed. </summary>
        public event ColumnNameChangedEventHandler ColumnNameChanged;

        /// <summary> Event triggered when the list has been scrolled. </summary>
        private event ScrollEventHandler OnScroll;

        /// <summary> The default text of a column. </summary>
        private string defaultColumnText;

        /// <summary> The first item's position. </summary>
        private Point firstItemPosition;

        /// <summary> The position of the scroll bar within the control. </summary>
        private Point lastScrollPosition;

        /// <summary> The dll function for getting the scroll bar position. </summary>
        [DllImport("user32.dll")]
        static extern int GetScrollPos(IntPtr hWnd, int nBar);

        /// <summary> Flag denoting whether the editor box should be not be drawn due to scrolling. </summary>
        private bool hideEditorForScrolling;

        /// <summary> The last item clicked. </summary>
        private ListViewItem selectedItem;

        /// <summary> The position of the last mouse down. </summary>
        private Point lastMouseDown;

        /// <summary> The number of the column to be edited. </summary>
        private int selectedColumn;

        /// <summary> The column the open editor's text goes into, kept when a header click selects another. </summary>
        private int editedColumn;

        #endregion

        #region GETSET

        /// <summary>
        /// Gets or sets the default column text.
        /// </summary>
        /// <value>
        /// The default column text.
        /// </value>
        public string DefaultColumnText {
            // Stands for "no name chosen": DropDownSelectedHelper writes it when entry 0 is
            // picked, and the header click shows entry 0 for a column that still has this text.
            get { return this.defaultColumnText; }
            set { this.defaultColumnText = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has column drop down.
        /// </summary>
        /// <value>
        ///   <c> true </c> if this instance has column drop down; otherwise, <c> false </c>.
        /// </value>
        public bool HasColumnDropDown {
            // The header list box opens only with the Clickable header style; with any other
            // style, header clicks do nothing here.
            get { return this.HeaderStyle == ColumnHeaderStyle.Clickable; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this be modified.
        /// </summary>
        /// <value>
        /// <c> true </c> if able to modify is allowed; otherwise, <c> false </c>.
        /// </value>
        public bool ReadOnly {
            // Only the cell editor is affected; header renaming through the list box still works
            // when this is true.
            get { return this.editor.ReadOnly; }
            set { this.editor.ReadOnly = value; }
        }

        #endregion

        #region EVENTHANDLERS
        /// <summary>
        /// Sets the drop down items.
        /// </summary>
        /// <param name="items">
        /// The drop down items.
        /// </param>
        public void SetDropDownItems(string[] items) {

            // Add all the items to the dropdown
            this.dropDown.Items.AddRange((object[])items);

            // Determine size
            var heightNeeded = this.dropDown.ItemHeight * (items.Length + 1);
            // Example with an item height of 13: three items need 13 × 4 = 52, which is under the
            // cap of 104, so the box is 52 tall. Ten items need 143, so the box is capped at 104
            // and scrolls.
            var maxDropDownHeight = this.dropDown.ItemHeight * 8; // Assume max size is 8 items
            if (heightNeeded < maxDropDownHeight) {
                this.dropDown.Height = heightNeeded;
            } else {
                this.dropDown.Height = maxDropDownHeight;
            }

            // Set the columns to the default text
            for (var i = 1; i < Columns.Count; ++i) {
                // Starts at 1, so the first column keeps its header text and every other header is
                // reset to the default, dropping names chosen earlier. Items added here are
                // appended to any added before.
                Columns[i].Text = DefaultColumnText;
            }
        }

        /// <summary>
        /// Handles the KeyPress event of the drop-down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event
        /// data.
        /// </param>
        private void DropDownKeyPress(object sender, KeyPressEventArgs e) {
            // Enter applies the highlighted entry the same way a mouse click does.
            if (e.KeyChar == '\r') {    // The user pressed enter
                this.DropDownSelectedHelper();
            }

            // Hide the dropdown if escape is pressed
            if (e.KeyChar == 27) {
                // The value 27 is the Escape character; hiding leaves the column text unchanged.
                this.dropDown.Hide();
            }
        }

        /// <summary>
        /// Handles the Click event of the dropDown control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void dropDown_Click(object sender, EventArgs e) {
            this.DropDownSelectedHelper();
        }

        /// <summary>
        /// Dropdown stuff.
        /// </summary>
        private void DropDownSelectedHelper() {
            // Get the selected item and the new text
            var selectedIndex = this.dropDown.SelectedIndex;
            // A negative index means no entry is highlighted, for example after Enter with nothing
            // chosen, so nothing is renamed and no event is raised.
            if (selectedIndex < 0) {
                // Nothing chosen: the column keeps its text
                this.dropDown.Hide();
                return;
            }

            String newText;
            // Entry 0 always means "none": whatever text it has, the column goes back to the
            // default text, so callers should put their "none" choice first.
            if (selectedIndex == 0) {
                // The user selected "none"
                newText = this.DefaultColumnText;
            } else {
                newText = this.dropDown.Items[selectedIndex].ToString();
            }

            // Set the column text
            this.Columns[this.selectedColumn].Text = newText;
            // Keeps column names unique. Example: headers "", "A", "B"; choosing "A" for column 2
            // gives column 2 "A" and resets column 1 to the default. The loop also checks column
            // 0, which the list box itself never renames.
            for (var i = 0; i < this.Columns.Count; ++i) {

                // If the column already has the selected name, reset it to its default
                if (i != this.selectedColumn && this.Columns[i].Text.Equals(newText)) {
                    this.Columns[i].Text = this.DefaultColumnText;
                }
            }

            // Hide the dropdown
            this.dropDown.Hide();

            // Trigger event
            if (ColumnNameChanged != null) {
                // Raised after the list box is hidden, and only when a choice was applied; Escape
                // and focus loss raise nothing.
                ColumnNameChanged(this, new ColumnNameChangedEventArgs(newText));
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the drop-down.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments. </param>
        private void DropDownFocusOver(object sender, EventArgs e) {

            // Hide the dropdown
            this.dropDown.Hide();
        }

        /// <summary>
        /// Handles the KeyPress event of the editor.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments</param>
        private void EditOver(object sender, KeyPressEventArgs e) {

            // Hide the editor if enter is pressed, or if escape is pressed
            if (e.KeyChar == '\r' || e.KeyChar == 27) {
                // Enter and Escape both only hide the box; the text reaches the cell through
                // FocusOver. Clearing the flag stops a later scroll from bringing back an editor
                // the user closed.
                this.editor.Hide();
                this.hideEditorForScrolling = false;
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the editor.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments</param>
        private void FocusOver(object sender, EventArgs e) {

            // Hide the editor, set the cell's text
            this.selectedItem.SubItems[this.editedColumn].Text = this.editor.Text;
            // Writes to editedColumn, not selectedColumn, because a header click can change
            // selectedColumn while the editor is still open. selectedItem is the item from the
            // last mouse down.
            this.editor.Hide();
        }

        /// <summary>
        /// Gets the selected column under a point.
        /// </summary>
        /// <param name="xPos">  The x position. </param>
        /// <returns>    Selected column index. </returns>
        private int GetSelectedColumn(int xPos) {
            // Calculate offset
            var offset = this.GetScrollPosition();
            // The horizontal scroll position is subtracted, so positions are in client
            // coordinates. Example: with columns 100 and 80 wide and a scroll of 30, column 0
            // spans −30 to 70 and column 1 spans 70 to 150.
            var offsetX = -offset.X;

            // Check all columns to see which one lands within the x position
            var startPosition = offsetX;
            var endPosition = offsetX;
            for (var i = 0; i < this.Columns.Count; ++i) {
                startPosition = endPosition;
                endPosition += this.Columns[i].Width;

                // If the click is between the beginning and end, return the index
                if (xPos > startPosition && xPos < endPosition) {
                    return i;
                }
            }

            // Could not determine the column
            return -1;
        }

        /// <summary>
        /// Gets the start position of the column.
        /// </summary>
        /// <param name="column"> Column number. </param>
        /// <returns>    The number of pixels from zero left this column originates. </returns>
        private int GetColumnPosition(int column) {
            // Calculate offset
            var offset = this.GetScrollPosition();

            // Calculate the position to the column
            var endPosition = -offset.X;
            for (var i = 0; i < column; ++i) {
                // Sums the widths of the columns to the left. Example: with widths 100 and 80 and
                // no scroll, column 2 starts at 180.
                endPosition += this.Columns[i].Width;
            }

            return endPosition;
        }

        /// <summary>
        /// Handles the Click event of the EditableListView control. If in an editable column, create
        /// an editor.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments.</param>
        private void EditableListView_Click(object sender, EventArgs e) {

            // Get the column that was clicked, if the selected point is in a column
            var selectedColumn = this.GetSelectedColumn(this.lastMouseDown.X);
            // The mouse-down X is used because the Click event carries no position.
            if (selectedColumn >= 0) {
                this.selectedColumn = selectedColumn;

                // Find the size and position of the selected cell
                var columnWidth = this.Columns[this.selectedColumn].Width;
                var columnStartPosition = this.GetColumnPosition(this.selectedColumn);

                // If the selected item returned a valid item
                if (this.selectedItem != null && this.selectedColumn > 0) {
                    var cellText = this.selectedItem.SubItems[this.selectedColumn].Text;

                    // Draw the editor over the desired item
                    this.editor.Size = new Size(
                        columnWidth - EditableListView.editorLeftPadding,
                        this.selectedItem.Bounds.Bottom - this.selectedItem.Bounds.Top);

                    // If item height is larger than the edit box, center the edit box
                    int itemHeight = this.GetItemHeight();
                    // Example: an item height of 20 and an editor height of 14 give a cushion of
                    // 6, so the editor sits 3 pixels below the row top. A cushion of 1 or less
                    // puts it at the top.
                    int cushion = itemHeight - this.editor.Height;
                    int vertPos;
                    if (cushion > 1) {
                        vertPos = cushion / 2;
                    } else {
                        vertPos = 0;
                    }

                    // Show the editor over the text
                    this.editor.Location = new Point(
                        columnStartPosition + EditableListView.editorLeftPadding,
                        this.selectedItem.Bounds.Y + vertPos);
                    // Recorded before the editor is shown, so that the cell written on focus loss
                    // is the one under the editor even if a header click later changes
                    // selectedColumn.
                    this.editedColumn = this.selectedColumn;
                    this.editor.Show();
                    // Restack runs after Show, so the editor that is now visible is stacked above
                    // the list's own parts. The text is then loaded, selected and focused, so
                    // typing replaces it.
                    this.Restack();
                    this.editor.Text = cellText;
                    this.editor.SelectAll();
                    this.editor.Focus();
                }
            }
        }

        /// <summary>
        /// Handles the OnColumnClick event of the EditableListView control.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments</param>
        private void EditableListView_ColumnClick(object sender, ColumnClickEventArgs e) {
            if (this.HasColumnDropDown) {
                // Do not show the dropdown if the 0 column was clicked
                if (e.Column == 0) {
                    // The first column's header is never renamed; clicking it closes any open list
                    // box.
                    this.dropDown.Hide();
                    return;
                }

                // Set selected column
                this.selectedColumn = e.Column;

                var columnHeader = this.Columns[this.selectedColumn];
                var listItem = this.Items.Count > 0 ? this.Items[0].SubItems[this.selectedColumn] : null;
                var width = columnHeader.Width;
                var startingPos = this.GetColumnPosition(this.selectedColumn);

                var initialText = columnHeader.Text;

                // Set the combo box to the column size and position
                this.dropDown.Size = new Size(width, this.dropDown.Size.Height);
                // firstItemPosition.Y is the top of the item area, so the box opens just under the
                // header row, aligned with the clicked column.
                this.dropDown.Location = new Point(startingPos, this.firstItemPosition.Y);
                this.dropDown.Show();
                this.Restack();

                // Set the dropdown text
                if (initialText.Equals(this.DefaultColumnText)) {
                    // A column still showing the default text shows the "none" entry instead. This
                    // needs at least one entry set by SetDropDownItems.
                    this.dropDown.Text = this.dropDown.Items[0].ToString();
                } else {
                    this.dropDown.Text = initialText;
                }

                // Focus
                this.dropDown.Focus();
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the EditableListView control.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments.</param>
        private void EditableListView_MouseDown(object sender, MouseEventArgs e) {
            // Save the position and item of the click
            this.lastMouseDown = new Point(e.X, e.Y);
            // GetItemAt returns null when the point is not on a row, which stops the click handler
            // from opening the editor. Any new press also clears the scroll-hide flag.
            this.selectedItem = this.GetItemAt(this.lastMouseDown.X, this.lastMouseDown.Y);
            this.hideEditorForScrolling = false;
        }

        /// <summary>
        /// Update editor after width change.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments.</param>
        private void EditableListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e) {

            // Update text editor
            if (this.editor.Visible || this.hideEditorForScrolling) {
                // If the changed column is the editable column, resize the editor box
                if (this.selectedColumn == e.ColumnIndex) {
                    // The overlays move as the drag happens, not after it, because this runs on
                    // ColumnWidthChanging while the column still has its old width.
                    this.editor.Width = e.NewWidth - EditableListView.editorLeftPadding;
                } else if (this.selectedColumn > e.ColumnIndex) {

                    // The selected column is after the changed column, move to the left    
                    var change = this.Columns[e.ColumnIndex].Width - e.NewWidth;
                    var position = this.editor.Location;
                    this.editor.Location = new Point(position.X - change, position.Y);
                }
            }

            // Update dropdown box
            if (this.dropDown.Visible) {

                // If the changed column is the editable column, resize the drop down box
                if (this.selectedColumn == e.ColumnIndex) {
                    this.dropDown.Width = e.NewWidth;
                } else if (this.selectedColumn > e.ColumnIndex) {

                    // The selected column is after the changed column, move to the left    
                    var change = this.Columns[e.ColumnIndex].Width - e.NewWidth;
                    var position = this.dropDown.Location;
                    this.dropDown.Location = new Point(position.X - change, position.Y);
                }
            }
        }

        /// <summary>
        /// Move the editor bar when the list view is scrolled.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments.</param>
        private void EditableListView_OnScroll(object sender, ScrollEventArgs e) {

            // Update the editor box
            if (this.hideEditorForScrolling || this.editor.Visible) {
                // Determine if editor is still valid
                var position = this.editor.Location;
                // Vertical scroll positions count rows, so OffsetY is scaled by the row height.
                // Example: scrolling down 2 rows of 17 pixels moves the editor up 34 pixels.
                var itemHeight = this.GetItemHeight();
                this.editor.Location = new Point(position.X - e.OffsetX, position.Y - (e.OffsetY * itemHeight));
                // Only an editor above the item area, under the header, is hidden; it stays hidden
                // while the flag is set, and reappears when a scroll back brings it below the
                // header again.
                this.hideEditorForScrolling = this.editor.Location.Y < this.firstItemPosition.Y;

                // If the editor position is outside of the list, or above or below the list, hide it
                if (this.hideEditorForScrolling) {
                    if (this.editor.Visible) {
                        this.editor.Hide();
                        // Focus goes back to the list while the editor is hidden for scrolling.
                        // Because this is a focus change rather than Enter or Escape, the flag
                        // keeps the edit alive.
                        this.Focus();
                    }
                } else {

                    // Otherwise show the editor
                    this.editor.Show();
                    this.editor.Focus();
                }
            }

            // Update the drop down box
            if (this.dropDown.Visible) {
                var position = this.dropDown.Location;
                // The list box moves only sideways, because it is anchored under the header, which
                // does not scroll vertically.
                this.dropDown.Location = new Point(position.X - e.OffsetX, position.Y);
            }
        }

        /// <summary>
        /// Handles the ItemSelectionChanged event of the EditableListView control.
        /// </summary>
        /// <param name="sender">   Event sender. </param>
        /// <param name="e">        Event arguments.</param>
        private void EditableListView_ItemSelectionChanged(object sender,
            ListViewItemSelectionChangedEventArgs e) {

            // Do not allow selecting of items
            e.Item.Selected = false;
        }

        #endregion

        /// <summary>
        /// Overridden WndProc for intercepting scrollbar movement.
        /// </summary>
        /// <param name="m"> The windows message that was sent to the control. </param>
        protected override void WndProc(ref Message m) {

            // Window message codes
            const int WM_SYSCOMMAND = 0x112;
            const int WM_NCLBUTTONDOWN = 0xA1;
            const int WM_DESTROY = 0x0002;

            // Do not track scrolling for system commands, non-client mouse
            // presses or the destruction of the window.
            if (m.Msg != WM_SYSCOMMAND && m.Msg != WM_NCLBUTTONDOWN && m.Msg != WM_DESTROY) {

                // Get the current scroll position graphically
                var currentScroll = this.GetScrollPosition();

                // Allow the function to scroll
                base.WndProc(ref m);

                // If the scroll position has changes, find the pixel change
                // and trigger the scroll event.
                var newPosition = this.GetScrollPosition();
                // The positions are read before and after the base handling, so any message that
                // moves the list, whether it comes from the scroll bar, the wheel or the keyboard,
                // is reported once, with its net change.
                var deltaX = newPosition.X - currentScroll.X;
                var deltaY = newPosition.Y - currentScroll.Y;

                if (deltaX != 0 || deltaY != 0) {
                    // The constructor always subscribes the handler, so the event is never null
                    // here.
                    this.OnScroll(this, new ScrollEventArgs(deltaX, deltaY));

                    // Save the position of the scroll bar
                    this.lastScrollPosition = newPosition;
                }
            } else {
                // These messages go straight to the base handler, without the scroll position
                // being read before or after.
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Mono stacks the list's own header and item area above the editor and the drop-down, and
        /// when the list's window is made anew, the item area above the header. Adding a child
        /// control makes it stack them all again: the shown editor or drop-down on top, then the
        /// header, then the items.
        /// </summary>
        private void Restack() {
            // Before the handle exists there is nothing to restack. Adding the child makes the
            // stacking happen, and the child is then removed and disposed right away.
            if (this.IsHandleCreated) {
                using (var stacker = new Control()) {
                    this.Controls.Add(stacker);
                    this.Controls.Remove(stacker);
                }
            }
        }

        /// <summary>
        /// Stacks the list's parts again once they are all made.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // BeginInvoke runs the restack after the messages already queued, by which time the
            // list's own parts exist.
            this.BeginInvoke(new MethodInvoker(this.Restack));
        }

        /// <summary>
        /// Gets the scroll position.
        /// </summary>
        /// <returns> Scroll location. </returns>
        private Point GetScrollPosition() {

            // 0 = Horizontal scroll pos
            // 1 = Vertical scroll pos
            var positionX = GetScrollPos(this.Handle, 0);
            // Reading Handle creates the window handle if it does not yet exist.
            var positionY = GetScrollPos(this.Handle, 1);
            return new Point(positionX, positionY);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();

            this.CheckBoxes = true;
            this.Font = new System.Drawing.Font("Times New Roman", 9F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullRowSelect = true;
            this.GridLines = true;
            this.MultiSelect = false;
            this.View = System.Windows.Forms.View.Details;
            this.ItemSelectionChanged += new 
                System.Windows.Forms.ListViewItemSelectionChangedEventHandler(
                this.EditableListView_ItemSelectionChanged);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gets the location of the first item in the list.
        /// </summary>
        /// <returns> The position of the first item in the list view. </returns>
        private Point GetFirstItemPosition() {

            // Get the first item
            ListViewItem newItem;
            // With no rows there are no bounds to read, so a probe row is added and then cleared.
            // Clearing also removes every column, so this is only safe while no columns are
            // defined, as in the constructor.
            if (this.Items.Count == 0) {
                
                // No items exist in the list, so add two columns and a single
                // item to determine the position of the first item.
                this.Columns.Add(new ColumnHeader());
                this.Columns.Add(new ColumnHeader());

                newItem = new ListViewItem();
                this.Items.Add(newItem);

                // Get bounds, then clear the items and columns
                var bounds = newItem.Bounds;
                // The X and Y of the row are kept: the Y marks the top of the item area, below the
                // header.
                var position = new Point(bounds.X, newItem.Bounds.Y);
                this.Columns.Clear();
                this.Items.Clear();
                return position;
            } else {

                // Return the bounds of the first item
                var firstItem = this.Items[0];
                var bounds = firstItem.Bounds;
                return new Point(bounds.X, firstItem.Bounds.Y);
            }
        }

        /// <summary>
        /// Gets the height of the item.
        /// </summary>
        /// <returns> Item height. </returns>
        private int GetItemHeight() {
            // The same probe as in GetFirstItemPosition is used; adding the temporary columns and
            // the row and then clearing them leaves the list with no columns or items.
            if (this.Items.Count == 0) {

                // No items exist in the list, so add two columns and a single
                // item to determine the position of the first item.
                this.Columns.Add(new ColumnHeader());
                this.Columns.Add(new ColumnHeader());

                var newItem = new ListViewItem();
                this.Items.Add(newItem);

                // Get bounds, then clear the items and columns
                var height = newItem.Bounds.Height;
                this.Columns.Clear();
                this.Items.Clear();

                return height;
            } else {
                // All rows are taken to share the height of the first row.
                return this.Items[0].Bounds.Height;
            }
        }

        #region CONSTRUCTORS / DESTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableListView"/> class.
        /// </summary>
        public EditableListView() {

            // Initialize variables
            this.InitializeComponent();
            this.defaultColumnText = string.Empty;
            // Runs after InitializeComponent, so the Details view and font set there decide the
            // probed position. It also runs before the editor and the list box exist.
            this.firstItemPosition = this.GetFirstItemPosition();
            this.hideEditorForScrolling = false;
            this.lastScrollPosition = new Point(0, 0);
            this.selectedColumn = 0;
            this.lastMouseDown = new Point(0, 0);

            // Create the editor box
            this.editor = new TextBox();
            // As children of the list, the overlays are placed in the list's client coordinates,
            // which the column position sums use.
            this.Controls.Add(this.editor);

            // Create the combo box
            this.dropDown = new ListBox();
            this.Controls.Add(this.dropDown);

            // Setup editor box
            this.editor.KeyPress += new KeyPressEventHandler(this.EditOver);
            // Focus loss is the only path that saves the editor's text into the cell.
            this.editor.LostFocus += new EventHandler(this.FocusOver);
            this.editor.BorderStyle = BorderStyle.None;
            this.editor.Hide();

            // Setup combo box
            this.dropDown.LostFocus += new EventHandler(this.DropDownFocusOver);
            this.dropDown.KeyPress += new KeyPressEventHandler(this.DropDownKeyPress);
            this.dropDown.Click += new EventHandler(this.dropDown_Click);
            this.dropDown.BorderStyle = BorderStyle.FixedSingle;
            this.dropDown.BackColor = Color.FromKnownColor(KnownColor.ControlLightLight);
            this.dropDown.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
            this.dropDown.Hide();

            // Add event handlers
            this.Click += new EventHandler(this.EditableListView_Click);
            this.MouseDown += new MouseEventHandler(this.EditableListView_MouseDown);
            this.ColumnClick += new ColumnClickEventHandler(this.EditableListView_ColumnClick);
            // Only WndProc raises this private event, so it is wired here once for the life of the
            // control.
            this.OnScroll += new ScrollEventHandler(this.EditableListView_OnScroll);
            this.ColumnWidthChanging += new ColumnWidthChangingEventHandler(
                this.EditableListView_ColumnWidthChanging);
        }

        #endregion

        #region MEMBERS

        /// <summary>
        /// Drop down box for list items.
        /// </summary>
        private readonly ListBox dropDown;

        /// <summary>
        /// Editable textbox.
        /// </summary>
        private readonly TextBox editor;

        /// <summary>
        /// X element of the left padding for the editor box.
        /// </summary>
        private const int editorLeftPadding = 5;

        #endregion
    }
}
