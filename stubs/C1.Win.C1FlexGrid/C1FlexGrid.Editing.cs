// Small replacement of the ComponentOne FlexGrid for WinForms (a commercial library not
// available here), written from the calls this project makes. This file: in-place editing,
// keyboard and mouse handling of the grid control.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        private Control editor;
        private GridTextBox textEditor;
        private GridComboBox comboEditor;
        private int editRow = -1;
        private int editCol = -1;
        private bool finishing;
        private bool dragging;
        private Point lastMouseDown = new Point(-1, -1);

        /// <summary>The active in-place editor (a TextBox or ComboBox), or null when not editing.</summary>
        public Control Editor
        {
            get { return editor; }
        }

        /// <summary>True when the grid, the row and the column all allow editing the data cell.</summary>
        internal bool CanEdit(int r, int c)
        {
            if (!allowEditing || !Enabled || r < rows.Fixed || r >= rows.Count || c < cols.Fixed || c >= cols.Count)
            {
                return false;
            }
            Row rr = rows[r];
            Column cc = cols[c];
            return rr.AllowEditing && cc.AllowEditing && rr.Visible && cc.Visible;
        }

        /// <summary>
        /// Starts editing a cell: moves the cursor there, raises BeforeEdit (may cancel), shows the
        /// editor and raises StartEdit. On a bool column it toggles the check box instead.
        /// </summary>
        public bool StartEditing(int row, int col)
        {
            if (row >= 0 && row < rows.Count && col >= 0 && col < cols.Count && cols[col].IsBool)
            {
                if (!MoveTo(row, col))
                {
                    return false;
                }
                return ToggleCheck(row, col);
            }
            return BeginEdit(row, col, null, false);
        }

        /// <summary>Starts editing the current cell.</summary>
        public bool StartEditing()
        {
            return StartEditing(row, col);
        }

        /// <summary>Commits the active editor (ValidateEdit may refuse); true when no editor is left open.</summary>
        public bool FinishEditing()
        {
            return FinishEditing(false);
        }

        /// <summary>Commits (cancel false) or discards (cancel true) the active editor.</summary>
        public bool FinishEditing(bool cancel)
        {
            if (editor == null)
            {
                return true;
            }
            if (finishing)
            {
                return false;
            }
            finishing = true;
            try
            {
                int r = editRow;
                int c = editCol;
                if (!cancel)
                {
                    ValidateEditEventArgs ve = new ValidateEditEventArgs(r, c);
                    OnValidateEdit(ve);
                    if (ve.Cancel)
                    {
                        return false;
                    }
                }
                string text = EditorText();
                Control ed = editor;
                bool hadFocus = ed.ContainsFocus;
                editor = null;
                editRow = -1;
                editCol = -1;
                if (hadFocus && CanFocus)
                {
                    Focus();
                }
                ed.Visible = false;
                // Text the column type refuses leaves the cell as it was, with no AfterEdit.
                if (!cancel && r < rows.Count && c < cols.Count && SetData(r, c, text.Length == 0 ? null : text))
                {
                    OnAfterEdit(new RowColEventArgs(r, c));
                }
                Repaint();
                return true;
            }
            finally
            {
                finishing = false;
            }
        }

        private string EditorText()
        {
            if (editor == comboEditor && comboEditor != null)
            {
                if (comboEditor.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    return comboEditor.SelectedItem == null ? comboEditor.Text ?? "" : comboEditor.SelectedItem.ToString();
                }
                return comboEditor.Text ?? "";
            }
            return editor == null ? "" : editor.Text ?? "";
        }

        /// <summary>Moves the cursor to a cell unless it is there already.</summary>
        private bool MoveTo(int r, int c)
        {
            if (r == row && c == col)
            {
                return true;
            }
            return MoveCursor(r, c, r, c) && row == r && col == c;
        }

        /// <summary>Toggles a bool cell: BeforeEdit (may cancel), store (CellChanged), AfterEdit.</summary>
        private bool ToggleCheck(int r, int c)
        {
            if (!CanEdit(r, c))
            {
                return false;
            }
            RowColEventArgs be = new RowColEventArgs(r, c);
            OnBeforeEdit(be);
            if (be.Cancel)
            {
                return false;
            }
            bool current = IsChecked(GetData(r, c));
            SetData(r, c, !current);
            OnAfterEdit(new RowColEventArgs(r, c));
            return true;
        }

        /// <summary>Shows the editor over a cell; typed is the character that started editing, if any.</summary>
        private bool BeginEdit(int r, int c, char? typed, bool dropDown)
        {
            if (editor != null && !FinishEditing(false))
            {
                return false;
            }
            if (!CanEdit(r, c) || cols[c].ButtonOnly || cols[c].IsBool)
            {
                return false;
            }
            if (!MoveTo(r, c))
            {
                return false;
            }
            RowColEventArgs be = new RowColEventArgs(r, c);
            OnBeforeEdit(be);
            if (be.Cancel)
            {
                return false;
            }
            ShowCell(r, c);
            Column column = cols[c];
            object value = GetData(r, c);
            string text = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            editRow = r;
            editCol = c;
            if (column.HasDropDown)
            {
                if (comboEditor == null)
                {
                    comboEditor = new GridComboBox(this);
                    comboEditor.Visible = false;
                    Controls.Add(comboEditor);
                }
                bool editable = column.ComboList.StartsWith("|", StringComparison.Ordinal);
                comboEditor.DropDownStyle = editable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                comboEditor.Items.Clear();
                foreach (string item in column.ComboList.Split('|'))
                {
                    if (item.Length > 0)
                    {
                        comboEditor.Items.Add(item);
                    }
                }
                comboEditor.Font = Font;
                editor = comboEditor;
                string start = typed.HasValue ? typed.Value.ToString() : text;
                if (editable)
                {
                    comboEditor.Text = start;
                }
                else
                {
                    comboEditor.SelectedIndex = FindItem(comboEditor, start, typed.HasValue);
                }
            }
            else
            {
                if (textEditor == null)
                {
                    textEditor = new GridTextBox(this);
                    textEditor.Visible = false;
                    Controls.Add(textEditor);
                }
                textEditor.Font = Font;
                textEditor.BackColor = Pick(styles.Editor.BackColor, SystemColors.Window);
                textEditor.ForeColor = Pick(styles.Editor.ForeColor, SystemColors.WindowText);
                textEditor.TextAlign = column.IsNumeric ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                editor = textEditor;
                textEditor.Text = typed.HasValue ? typed.Value.ToString() : text;
            }
            PositionEditor();
            editor.Visible = true;
            editor.BringToFront();
            if (CanFocus)
            {
                editor.Focus();
            }
            if (editor == textEditor)
            {
                if (typed.HasValue)
                {
                    textEditor.SelectionStart = textEditor.Text.Length;
                    textEditor.SelectionLength = 0;
                }
                else
                {
                    textEditor.SelectAll();
                }
            }
            // The editor is shown with only BeforeEdit and StartEdit raised around it. C1FlexGrid
            // also raises SetupEditor after creating the editor and before showing it, so handlers
            // can adjust the control; this stub raises no such event on this path.
            OnStartEdit(new RowColEventArgs(r, c));
            if (dropDown && editor == comboEditor && comboEditor.IsHandleCreated)
            {
                comboEditor.DroppedDown = true;
            }
            return true;
        }

        private static int FindItem(ComboBox combo, string text, bool prefix)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                string s = combo.Items[i].ToString();
                if (prefix ? s.StartsWith(text, StringComparison.CurrentCultureIgnoreCase) : s == text)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Places the editor over its cell (leaving room for a cell button).</summary>
        private void PositionEditor()
        {
            if (editor == null || editRow < 0 || editCol < 0 || editRow >= rows.Count || editCol >= cols.Count)
            {
                return;
            }
            Rectangle rc = GetCellRect(editRow, editCol);
            if (cols[editCol].HasCellButton)
            {
                rc.Width -= ButtonRect(rc).Width;
            }
            if (editor == textEditor)
            {
                textEditor.Bounds = new Rectangle(rc.Left + 2, rc.Top + 2, Math.Max(1, rc.Width - 4), Math.Max(1, rc.Height - 3));
            }
            else
            {
                editor.Location = new Point(rc.Left, rc.Top);
                editor.Width = Math.Max(1, rc.Width - 1);
            }
        }

        private void EditorLostFocus(object sender, EventArgs e)
        {
            if (editor == null || finishing)
            {
                return;
            }
            if (IsHandleCreated)
            {
                BeginInvoke((MethodInvoker)CheckEditorFocus);
            }
            else
            {
                CheckEditorFocus();
            }
        }

        private void CheckEditorFocus()
        {
            if (editor == null || finishing || IsDisposed || Disposing || editor.IsDisposed || editor.ContainsFocus)
            {
                return;
            }
            if (editor == comboEditor && comboEditor.DroppedDown)
            {
                return;
            }
            FinishEditing(false);
        }

        /// <summary>Keys pressed in the editor: Enter, Tab and arrows commit and move, Escape cancels.</summary>
        internal void EditorKeyDown(KeyEventArgs e)
        {
            bool shift = (e.Modifiers & Keys.Shift) != 0;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    FinishEditing(true);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Enter:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (editor == comboEditor && comboEditor.DroppedDown)
                    {
                        comboEditor.DroppedDown = false;
                    }
                    if (FinishEditing(false))
                    {
                        DoKeyAction(KeyActionEnter, false);
                    }
                    break;
                case Keys.Tab:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (FinishEditing(false))
                    {
                        if (KeyActionTab == KeyActionEnum.None)
                        {
                            LeaveGrid(!shift);
                        }
                        else
                        {
                            DoKeyAction(KeyActionTab, shift);
                        }
                    }
                    break;
                case Keys.Up:
                case Keys.Down:
                    if (editor == textEditor && !e.Alt)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        if (FinishEditing(false))
                        {
                            MoveBy(e.KeyCode == Keys.Up ? -1 : 1, 0, false);
                        }
                    }
                    break;
                case Keys.Left:
                case Keys.Right:
                    if (editor == textEditor && textEditor.SelectionLength == 0
                        && (e.KeyCode == Keys.Left ? textEditor.SelectionStart == 0 : textEditor.SelectionStart >= textEditor.TextLength))
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        if (FinishEditing(false))
                        {
                            MoveBy(0, e.KeyCode == Keys.Left ? -1 : 1, false);
                        }
                    }
                    break;
            }
        }

        private void DoKeyAction(KeyActionEnum action, bool back)
        {
            switch (action)
            {
                case KeyActionEnum.MoveDown:
                    MoveBy(back ? -1 : 1, 0, false);
                    break;
                case KeyActionEnum.MoveAcross:
                    MoveAcross(back, false);
                    break;
                case KeyActionEnum.MoveAcrossOut:
                    MoveAcross(back, true);
                    break;
            }
        }

        private void LeaveGrid(bool forward)
        {
            Control p = Parent;
            if (p != null)
            {
                p.SelectNextControl(this, forward, true, true, true);
            }
        }

        private int NextRow(int from, int step)
        {
            for (int r = from + step; r >= rows.Fixed && r < rows.Count; r += step)
            {
                if (rows[r].Visible)
                {
                    return r;
                }
            }
            return -1;
        }

        private int NextCol(int from, int step)
        {
            for (int c = from + step; c >= cols.Fixed && c < cols.Count; c += step)
            {
                if (cols[c].Visible)
                {
                    return c;
                }
            }
            return -1;
        }

        /// <summary>Moves the cursor (or the selection end when extend) by whole rows and columns.</summary>
        private void MoveBy(int dRow, int dCol, bool extend)
        {
            int baseRow = extend ? rowSel : row;
            int baseCol = extend ? colSel : col;
            if (baseRow < rows.Fixed)
            {
                baseRow = dRow != 0 ? rows.Fixed - (dRow > 0 ? 1 : 0) : FirstDataRow();
            }
            if (baseCol < cols.Fixed)
            {
                baseCol = dCol != 0 ? cols.Fixed - (dCol > 0 ? 1 : 0) : FirstScrollCol();
            }
            int r = baseRow;
            int c = baseCol;
            int step = Math.Sign(dRow);
            for (int i = 0; i < Math.Abs(dRow); i++)
            {
                int n = NextRow(r, step);
                if (n < 0)
                {
                    break;
                }
                r = n;
            }
            step = Math.Sign(dCol);
            for (int i = 0; i < Math.Abs(dCol); i++)
            {
                int n = NextCol(c, step);
                if (n < 0)
                {
                    break;
                }
                c = n;
            }
            if (r < rows.Fixed || c < cols.Fixed || r < 0 || c < 0)
            {
                return;
            }
            if (extend && AllowsRange)
            {
                MoveCursor(row, col, r, c);
            }
            else
            {
                MoveCursor(r, c, r, c);
            }
        }

        /// <summary>Next cell on the right (left when back), wrapping to the next (previous) row.</summary>
        private void MoveAcross(bool back, bool leaveAtEnd)
        {
            int step = back ? -1 : 1;
            if (row < rows.Fixed || col < cols.Fixed)
            {
                MoveBy(0, 0, false);
                return;
            }
            int c = NextCol(col, step);
            if (c >= 0)
            {
                MoveCursor(row, c, row, c);
                return;
            }
            int r = NextRow(row, step);
            if (r < 0)
            {
                if (leaveAtEnd)
                {
                    LeaveGrid(!back);
                }
                return;
            }
            c = back ? NextCol(cols.Count, -1) : NextCol(cols.Fixed - 1, 1);
            if (c >= 0)
            {
                MoveCursor(r, c, r, c);
            }
        }

        // ------------------------------------------------------------------ keyboard

        /// <inheritdoc />
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Enter:
                    return true;
                case Keys.Tab:
                    return KeyActionTab != KeyActionEnum.None && (keyData & (Keys.Control | Keys.Alt)) == 0;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>Navigation keys; F2 (and Enter when KeyActionEnter is None) start editing.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (editor != null)
            {
                EditorKeyDown(e);
                if (e.Handled)
                {
                    return;
                }
            }
            base.OnKeyDown(e);
            if (e.Handled || editor != null)
            {
                return;
            }
            bool shift = e.Shift;
            bool ctrl = e.Control;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    MoveBy(-1, 0, shift);
                    break;
                case Keys.Down:
                    MoveBy(1, 0, shift);
                    break;
                case Keys.Left:
                    MoveBy(0, -1, shift);
                    break;
                case Keys.Right:
                    MoveBy(0, 1, shift);
                    break;
                case Keys.PageUp:
                    MoveBy(-pageRows, 0, shift);
                    break;
                case Keys.PageDown:
                    MoveBy(pageRows, 0, shift);
                    break;
                case Keys.Home:
                    if (ctrl)
                    {
                        MoveBy(-rows.Count, -cols.Count, shift);
                    }
                    else
                    {
                        MoveBy(0, -cols.Count, shift);
                    }
                    break;
                case Keys.End:
                    if (ctrl)
                    {
                        MoveBy(rows.Count, cols.Count, shift);
                    }
                    else
                    {
                        MoveBy(0, cols.Count, shift);
                    }
                    break;
                case Keys.Tab:
                    if (KeyActionTab == KeyActionEnum.None)
                    {
                        return;
                    }
                    DoKeyAction(KeyActionTab, shift);
                    break;
                case Keys.Enter:
                    if (KeyActionEnter == KeyActionEnum.None)
                    {
                        StartKeyboardEdit();
                    }
                    else
                    {
                        DoKeyAction(KeyActionEnter, shift);
                    }
                    break;
                case Keys.F2:
                    StartKeyboardEdit();
                    break;
                case Keys.F4:
                    if (row >= rows.Fixed && col >= cols.Fixed && cols[col].HasDropDown)
                    {
                        BeginEdit(row, col, null, true);
                    }
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        /// <summary>F2/Enter/Space on the current cell: edit, toggle a check box or press the cell button.</summary>
        private void StartKeyboardEdit()
        {
            if (row < rows.Fixed || col < cols.Fixed || row >= rows.Count || col >= cols.Count)
            {
                return;
            }
            Column cc = cols[col];
            if (cc.IsBool)
            {
                ToggleCheck(row, col);
            }
            else if (cc.ButtonOnly)
            {
                if (CanEdit(row, col))
                {
                    OnCellButtonClick(new RowColEventArgs(row, col));
                }
            }
            else
            {
                BeginEdit(row, col, null, false);
            }
        }

        /// <summary>Space starts editing (or toggles a check box); another character starts editing with that character.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || editor != null)
            {
                return;
            }
            char ch = e.KeyChar;
            if (ch == ' ')
            {
                StartKeyboardEdit();
                e.Handled = true;
            }
            else if (!char.IsControl(ch) && row >= rows.Fixed && col >= cols.Fixed && row < rows.Count && col < cols.Count)
            {
                Column cc = cols[col];
                if (!cc.IsBool && !cc.ButtonOnly)
                {
                    BeginEdit(row, col, ch, false);
                }
                e.Handled = true;
            }
        }

        // ------------------------------------------------------------------ mouse

        /// <summary>Selects the clicked cell (raising the events), presses cell buttons.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastMouseDown = e.Location;
            if (CanFocus && !Focused)
            {
                Focus();
            }
            if (editor != null && !FinishEditing(false))
            {
                base.OnMouseDown(e);
                return;
            }
            int r;
            int c;
            if (e.Button == MouseButtons.Left && HitCell(e.Location, out r, out c))
            {
                bool shift = (ModifierKeys & Keys.Shift) != 0;
                if (r >= rows.Fixed && c >= cols.Fixed)
                {
                    if (r == row && c == col && ShowsButton(r, c) && ButtonRect(GetCellRect(r, c)).Contains(e.Location))
                    {
                        if (cols[c].HasCellButton)
                        {
                            OnCellButtonClick(new RowColEventArgs(r, c));
                        }
                        else
                        {
                            BeginEdit(r, c, null, true);
                        }
                    }
                    else if (shift && AllowsRange && row >= rows.Fixed)
                    {
                        MoveCursor(row, col, r, c);
                        dragging = true;
                    }
                    else if (MoveTo(r, c))
                    {
                        dragging = AllowsRange;
                    }
                }
                else if (r >= rows.Fixed && c < cols.Fixed)
                {
                    int cc = col >= cols.Fixed ? col : FirstScrollCol();
                    if (shift && AllowsRange && row >= rows.Fixed)
                    {
                        MoveCursor(row, col, r, cols.Count - 1);
                    }
                    else
                    {
                        MoveCursor(r, cc, r, IsRowMode ? cc : cols.Count - 1);
                    }
                    dragging = AllowsRange;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>Tracks MouseRow/MouseCol and extends the selection while dragging.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            int r;
            int c;
            HitCell(e.Location, out r, out c);
            MouseRow = r;
            MouseCol = c;
            if (dragging && (e.Button & MouseButtons.Left) != 0 && row >= rows.Fixed)
            {
                if (r >= rows.Fixed || c >= cols.Fixed)
                {
                    int nr = r >= rows.Fixed ? r : rowSel;
                    int nc = c >= cols.Fixed ? c : colSel;
                    if (nr != rowSel || nc != colSel)
                    {
                        MoveCursor(row, col, nr, nc);
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>Ends a drag; a check box toggles when the button is released over the cell it was pressed on,
        /// after the MouseUp handlers have run.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
            int r;
            int c;
            int dr;
            int dc;
            if (e.Button == MouseButtons.Left && editor == null && HitCell(e.Location, out r, out c) && HitCell(lastMouseDown, out dr, out dc)
                && r == dr && c == dc && r == row && c == col && r >= rows.Fixed && c >= cols.Fixed && cols[c].IsBool)
            {
                ToggleCheck(r, c);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseLeave(EventArgs e)
        {
            MouseRow = -1;
            MouseCol = -1;
            base.OnMouseLeave(e);
        }

        /// <summary>Raises DoubleClick, then starts editing the double-clicked cell when allowed.</summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            int r;
            int c;
            if (editor == null && HitCell(lastMouseDown, out r, out c) && r == row && c == col && CanEdit(r, c))
            {
                Column cc = cols[c];
                if (cc.ButtonOnly)
                {
                    OnCellButtonClick(new RowColEventArgs(r, c));
                }
                else if (!cc.IsBool)
                {
                    BeginEdit(r, c, null, false);
                }
            }
        }

        /// <inheritdoc />
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (editor != null && !FinishEditing(false))
            {
                return;
            }
            ScrollRows(-Math.Sign(e.Delta) * 3);
        }

        /// <inheritdoc />
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Repaint();
        }

        /// <inheritdoc />
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Repaint();
        }

        /// <inheritdoc />
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled && editor != null)
            {
                FinishEditing(false);
            }
            base.OnEnabledChanged(e);
            Repaint();
        }

        // ------------------------------------------------------------------ editors

        /// <summary>Borderless text box used as the in-place editor.</summary>
        private sealed class GridTextBox : TextBox
        {
            private readonly C1FlexGridBase grid;

            public GridTextBox(C1FlexGridBase grid)
            {
                this.grid = grid;
                BorderStyle = System.Windows.Forms.BorderStyle.None;
                AutoSize = false;
                TabStop = false;
            }

            protected override bool IsInputKey(Keys keyData)
            {
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Enter:
                    case Keys.Escape:
                    case Keys.Tab:
                    case Keys.Up:
                    case Keys.Down:
                        return true;
                }
                return base.IsInputKey(keyData);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                if (!e.Handled)
                {
                    // Keys typed in the editor go straight to the grid's own key handling, and no
                    // event of the grid is raised for them here. C1FlexGrid raises KeyDownEdit
                    // (and KeyPressEdit) for keys pressed while a cell is being edited.
                    grid.EditorKeyDown(e);
                }
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (e.KeyChar == '\r' || e.KeyChar == '\t' || e.KeyChar == (char)27)
                {
                    e.Handled = true;
                }
                base.OnKeyPress(e);
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                grid.EditorLostFocus(this, e);
            }
        }

        /// <summary>Combo box used as the in-place editor of ComboList columns.</summary>
        private sealed class GridComboBox : ComboBox
        {
            private readonly C1FlexGridBase grid;

            public GridComboBox(C1FlexGridBase grid)
            {
                this.grid = grid;
                TabStop = false;
                FlatStyle = FlatStyle.Flat;
            }

            protected override bool IsInputKey(Keys keyData)
            {
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Enter:
                    case Keys.Escape:
                    case Keys.Tab:
                        return true;
                }
                return base.IsInputKey(keyData);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                if (!e.Handled)
                {
                    grid.EditorKeyDown(e);
                }
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (e.KeyChar == '\r' || e.KeyChar == '\t' || e.KeyChar == (char)27)
                {
                    e.Handled = true;
                }
                base.OnKeyPress(e);
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                grid.EditorLostFocus(this, e);
            }
        }
    }
}
