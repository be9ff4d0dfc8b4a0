// Stand-in for DevExpress controls (DevExpress.XtraTreeList): the TreeList 001_ZalreZo uses, a control that draws
// its own rows and columns with System.Drawing. Bound mode builds the tree from KeyFieldName/ParentFieldName
// (ID and ParentID when not set); unbound mode takes AppendNode. Not DevExpress code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        bool expanded, visible = true;

        internal TreeListNode(TreeList tree) { Tree = tree; }
        internal readonly TreeList Tree;
        internal readonly List<TreeListNode> Children = new List<TreeListNode>();
        internal object Record;
        internal object[] Values;
        internal int Id;

        public TreeListNode ParentNode { get; internal set; }
        public bool Expanded { get { return expanded; } set { expanded = value; Tree.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Tree.Changed(); } }
        public bool Selected
        {
            get { return Tree.Selection.Contains(this); }
            set { Tree.Selection.Remove(this); if (value) Tree.Selection.Add(this); Tree.Changed(); }
        }

        public object GetValue(TreeListColumn column) { return Tree.GetValue(this, column); }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer }
}

namespace DevExpress.XtraTreeList.Columns
{
    public enum FixedStyle { None, Left }

    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn() { AllowSize = true; ShowInCustomizationForm = true; }
        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; }
    }

    public class TreeListColumn
    {
        int visibleIndex = -1, width = 75;

        internal TreeList Tree;
        public string Name { get; set; }
        public string Caption { get; set; }
        public string CustomizationCaption { get; set; }
        public string FieldName { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FixedStyle Fixed { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int MinWidth { get; set; } = 20;
        public Data.UnboundColumnType UnboundType { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; }
        }

        /// <summary>Position among the visible columns; -1 hides the column. Setting it moves the column and renumbers the others.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { if (Tree == null) visibleIndex = value; else Tree.SetVisibleIndex(this, value); }
        }

        internal void SetVisibleIndexRaw(int value) { visibleIndex = value; }

        public int Width
        {
            get { return width; }
            set
            {
                if (width == value) return;
                width = value;
                if (Tree != null) Tree.OnColumnWidthChanged(this);
            }
        }

        internal string HeaderText { get { return Caption ?? FieldName ?? Name ?? ""; } }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        internal TreeList Tree;

        public new void AddRange(IEnumerable<TreeListColumn> columns)
        {
            foreach (var c in columns) { c.Tree = Tree; Add(c); }
            Tree.SetVisibleIndex(null, -1);
        }
    }
}

namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    /// <summary>Appearance for the cells of Column where Expression holds: "[Field]" (true) or "[Field] == value".</summary>
    public class StyleFormatCondition
    {
        static readonly Regex Rule = new Regex(@"^\s*\[(\w+)\]\s*(?:==\s*'?(.*?)'?)?\s*$");

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public TreeListColumn Column { get; set; }
        public XtraGrid.FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; }

        internal bool Holds(TreeList tree, TreeListNode node)
        {
            Match m = Rule.Match(Expression ?? "");
            if (Condition != XtraGrid.FormatConditionEnum.Expression || !m.Success) return false;
            object v = tree.GetField(node, m.Groups[1].Value);
            return m.Groups[2].Success ? v != null && v.ToString() == m.Groups[2].Value : v is bool && (bool)v;
        }
    }

    public class StyleFormatConditionCollection : List<StyleFormatCondition> { }
}

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Column, Button, Cell, NodeCheckBox, SelectImage }
    public enum TreeListState { Regular, NodeDragging, ColumnSizing }
    public enum LineStyle { Percent50, None, Solid }
    public enum DrawFocusRectStyle { CellFocus, None }
    public enum ShowButtonModeEnum { Default, ShowOnlyInEditor }
    public enum TreeListDragNodesMode { Standard }

    public class TreeListOptionsBehavior
    {
        public bool AllowExpandOnDblClick { get; set; }
        public bool AutoChangeParent { get; set; }
        public bool AutoNodeHeight { get; set; }
        public bool AutoSelectAllInEditor { get; set; }
        public bool DragNodes { get; set; }
        public bool Editable { get; set; }
        public bool ExpandNodeOnDrag { get; set; }
        public bool ImmediateEditor { get; set; }
        public bool KeepSelectedOnClick { get; set; }
        public bool ResizeNodes { get; set; }
        public bool ShowEditorOnMouseUp { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsNavigation
    {
        public bool MoveOnEdit { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool MultiSelect { get; set; }
    }

    public class TreeListOptionsView
    {
        public TreeListOptionsView() { ShowButtons = ShowColumns = ShowHorzLines = ShowVertLines = ShowRoot = ShowIndicator = true; }
        public bool ExpandButtonCentered { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public bool ShowButtons { get; set; }
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
        public bool ShowVertLines { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
    }

    public class TreeListMultiSelection : List<TreeListNode> { }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(HitInfoType type, TreeListNode node, TreeListColumn column) { HitInfoType = type; Node = node; Column = column; }
        public HitInfoType HitInfoType { get; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
    }

    public class ColumnChangedEventArgs : EventArgs
    {
        internal ColumnChangedEventArgs(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; }
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        internal FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class GetNodeDisplayValueEventArgs : EventArgs
    {
        internal GetNodeDisplayValueEventArgs(TreeListColumn column, TreeListNode node, object value) { Column = column; Node = node; Value = value; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public object Value { get; set; }
    }

    public class GetCustomNodeCellEditEventArgs : EventArgs
    {
        internal GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node, RepositoryItem item) { Column = column; Node = node; RepositoryItem = item; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        internal CustomDrawNodeCellEventArgs(Graphics g, Rectangle bounds, TreeListColumn column, TreeListNode node, string text)
        { Graphics = g; Bounds = bounds; Column = column; Node = node; CellText = text; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public string CellText { get; }
        public bool Handled { get; set; }
    }

    public class CustomDrawNodeButtonEventArgs : EventArgs
    {
        internal CustomDrawNodeButtonEventArgs(Graphics g, Rectangle bounds, TreeListNode node) { Graphics = g; Bounds = bounds; Node = node; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        internal TreeListNode Node;
        public bool Expanded { get { return Node.Expanded; } }
        public bool Handled { get; set; }
    }

    public delegate void ColumnChangedEventHandler(object sender, ColumnChangedEventArgs e);
    public delegate void ColumnWidthChangedEventHandler(object sender, ColumnChangedEventArgs e);
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public delegate void CustomDrawNodeButtonEventHandler(object sender, CustomDrawNodeButtonEventArgs e);

    /// <summary>
    /// Rows drawn with indent and expand buttons, columns as headers (AutoWidth: the columns without FixedWidth share the room left).
    /// Cells show the field's value, ImageComboBox items as images, PictureEdit values as pictures, and the format conditions.
    /// A node dragged onto another becomes its child (the record's parent field follows).
    /// </summary>
    public class TreeList : ScrollableControl, ISupportInitialize
    {
        readonly List<TreeListNode> roots = new List<TreeListNode>();
        Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
        object dataSource;
        TreeListNode focused, dragNode;
        Point dragStart;
        TreeListColumn sizing;
        int updates, nextId, rowHeight = 18, levelWidth = 18, sizingStart;
        TreeListState state;
        bool initializing;

        public TreeList()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            AutoScroll = true;
            Columns = new TreeListColumnCollection { Tree = this };
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public StyleFormatConditions.StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditions.StyleFormatConditionCollection();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public ImageCollection ColumnsImageList { get; set; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string ImageIndexFieldName { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public int DragExpandDelay { get; set; }
        public TreeListDragNodesMode DragNodesMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public LineStyle TreeLineStyle { get; set; }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; Changed(); } }
        public int TreeLevelWidth { get { return levelWidth; } set { levelWidth = value; Changed(); } }
        public TreeListState State { get { return state; } }

        public event ColumnChangedEventHandler ColumnChanged;
        public event ColumnWidthChangedEventHandler ColumnWidthChanged;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeButtonEventHandler CustomDrawNodeButton;

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; byKey = new Dictionary<object, TreeListNode>(); Rebuild(); }
        }

        public TreeListNode FocusedNode
        {
            get { return focused; }
            set { Focus(value, false); }
        }

        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public void BeginUpdate() { updates++; }
        public void EndUpdate() { if (updates > 0) updates--; Changed(); }
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); if (focused == null && roots.Count > 0) FocusedNode = roots[0]; }
        public void RefreshDataSource() { Rebuild(); }
        public void BeginInit() { initializing = true; BeginUpdate(); }
        public void EndInit() { initializing = false; EndUpdate(); }

        public void ExpandAll()
        {
            BeginUpdate();
            foreach (var n in All(roots)) n.Expanded = true;
            EndUpdate();
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            var node = new TreeListNode(this) { Values = nodeData as object[], Id = nextId++ };
            TreeListNode parent = All(roots).FirstOrDefault(n => n.Id == parentNodeId);
            node.ParentNode = parent;
            (parent == null ? roots : parent.Children).Add(node);
            Changed();
            return node;
        }

        public TreeListNode FindNodeByKeyID(object keyID)
        {
            if (keyID == null) return null;
            TreeListNode node;
            object first = byKey.Keys.FirstOrDefault();
            if (first != null && first.GetType() != keyID.GetType() && keyID is IConvertible) keyID = Convert.ChangeType(keyID, first.GetType());
            return byKey.TryGetValue(keyID, out node) ? node : null;
        }

        internal object GetValue(TreeListNode node, TreeListColumn column)
        {
            if (node.Record != null) return GetField(node, column.FieldName);
            int i = Columns.IndexOf(column);
            return node.Values != null && i >= 0 && i < node.Values.Length ? node.Values[i] : null;
        }

        internal object GetField(TreeListNode node, string field)
        {
            if (node.Record == null)
            {
                TreeListColumn c = Columns.FirstOrDefault(x => x.FieldName == field);
                return c == null ? null : GetValue(node, c);
            }
            PropertyDescriptor p = string.IsNullOrEmpty(field) ? null : TypeDescriptor.GetProperties(node.Record).Find(field, false);
            return p == null ? null : p.GetValue(node.Record);
        }

        /// <summary>Builds the tree from the list: a record whose parent key is no node's key is a root. Nodes keep their state by key.</summary>
        void Rebuild()
        {
            var old = byKey;
            byKey = new Dictionary<object, TreeListNode>();
            roots.Clear();
            var list = new List<TreeListNode>();
            var items = dataSource as IEnumerable;
            if (dataSource is IListSource) items = ((IListSource)dataSource).GetList();
            if (items != null)
                foreach (object record in items)
                {
                    object key = GetFieldOf(record, KeyFieldName);
                    TreeListNode node;
                    if (key == null || !old.TryGetValue(key, out node)) node = new TreeListNode(this);
                    node.Record = record;
                    node.Children.Clear();
                    if (key != null) byKey[key] = node;
                    list.Add(node);
                }
            foreach (var node in list)
            {
                object parentKey = GetFieldOf(node.Record, ParentFieldName);
                TreeListNode parent;
                if (parentKey == null || !byKey.TryGetValue(parentKey, out parent) || parent == node) parent = null;
                node.ParentNode = parent;
                (parent == null ? roots : parent.Children).Add(node);
            }
            Selection.RemoveAll(n => !list.Contains(n));
            if (focused == null || !list.Contains(focused)) Focus(roots.FirstOrDefault(), false);
            Changed();
        }

        static object GetFieldOf(object record, string field)
        {
            PropertyDescriptor p = TypeDescriptor.GetProperties(record).Find(field ?? "", false);
            return p == null ? null : p.GetValue(record);
        }

        static IEnumerable<TreeListNode> All(IEnumerable<TreeListNode> nodes)
        {
            foreach (var n in nodes)
            {
                yield return n;
                foreach (var c in All(n.Children)) yield return c;
            }
        }

        void Focus(TreeListNode node, bool keepSelection)
        {
            if (!keepSelection) { Selection.Clear(); if (node != null) Selection.Add(node); }
            if (node == focused) { Changed(); return; }
            focused = node;
            MakeVisible(node);
            Changed();
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(node));
        }

        internal void Changed()
        {
            if (updates > 0) return;
            List<TreeListColumn> cols = VisibleColumns();
            int w = cols.Sum(c => c.OptionsColumn.FixedWidth ? c.Width : c.MinWidth) + Indent(0);
            AutoScrollMinSize = new Size(w > ClientSize.Width ? w : 0, HeaderHeight + Rows().Count * rowHeight);
            Invalidate();
        }

        /// <summary>Moves column to index among the visible columns (-1 hides it) and numbers them again; null only renumbers.</summary>
        internal void SetVisibleIndex(TreeListColumn column, int index)
        {
            List<TreeListColumn> cols = VisibleColumns();
            int before = cols.IndexOf(column);
            if (column != null)
            {
                cols.Remove(column);
                column.SetVisibleIndexRaw(-1);
                if (index >= 0) cols.Insert(Math.Min(index, cols.Count), column);
            }
            for (int i = 0; i < cols.Count; i++) cols[i].SetVisibleIndexRaw(i);
            Changed();
            if (column != null && before != column.VisibleIndex && !initializing && ColumnChanged != null) ColumnChanged(this, new ColumnChangedEventArgs(column));
        }

        internal void OnColumnWidthChanged(TreeListColumn column)
        {
            Changed();
            if (!initializing && ColumnWidthChanged != null) ColumnWidthChanged(this, new ColumnChangedEventArgs(column));
        }

        List<TreeListColumn> VisibleColumns()
        {
            return Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ThenBy(c => Columns.IndexOf(c)).ToList();
        }

        List<TreeListNode> Rows()
        {
            var rows = new List<TreeListNode>();
            Action<IEnumerable<TreeListNode>> add = null;
            add = nodes => { foreach (var n in nodes.Where(x => x.Visible)) { rows.Add(n); if (n.Expanded) add(n.Children); } };
            add(roots);
            return rows;
        }

        int HeaderHeight { get { return OptionsView.ShowColumns ? Math.Max(rowHeight, Font.Height + 6) : 0; } }

        int Level(TreeListNode n) { int l = 0; while (n.ParentNode != null) { n = n.ParentNode; l++; } return l; }

        int Indent(int level) { return (level + (OptionsView.ShowRoot ? 1 : 0)) * levelWidth; }

        /// <summary>Left edge and width of each visible column in client coordinates.</summary>
        List<KeyValuePair<TreeListColumn, Rectangle>> ColumnBounds()
        {
            List<TreeListColumn> cols = VisibleColumns();
            int room = ClientSize.Width - Indent(0) - cols.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
            int flexible = cols.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width);
            var result = new List<KeyValuePair<TreeListColumn, Rectangle>>();
            int x = AutoScrollPosition.X;
            for (int i = 0; i < cols.Count; i++)
            {
                TreeListColumn c = cols[i];
                int w = c.OptionsColumn.FixedWidth || flexible == 0 ? c.Width : Math.Max(c.MinWidth, room * c.Width / flexible);
                if (i == 0) w += Indent(0);
                result.Add(new KeyValuePair<TreeListColumn, Rectangle>(c, new Rectangle(x, 0, w, HeaderHeight)));
                x += w;
            }
            return result;
        }

        Rectangle ButtonBounds(Rectangle row, int level)
        {
            int size = Math.Min(levelWidth, rowHeight);
            int x = row.X + Indent(level) - levelWidth;
            return new Rectangle(x + (levelWidth - size) / 2, row.Y + (row.Height - size) / 2, size, size);
        }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var cols = ColumnBounds();
            TreeListColumn column = cols.Where(c => pt.X >= c.Value.Left && pt.X < c.Value.Right).Select(c => c.Key).FirstOrDefault();
            if (pt.Y < HeaderHeight) return new TreeListHitInfo(column != null ? HitInfoType.Column : HitInfoType.None, null, column);
            int row = (pt.Y - HeaderHeight - AutoScrollPosition.Y) / rowHeight;
            List<TreeListNode> rows = Rows();
            if (row < 0 || row >= rows.Count || column == null) return new TreeListHitInfo(HitInfoType.None, row >= 0 && row < rows.Count ? rows[row] : null, column);
            TreeListNode node = rows[row];
            int level = Level(node);
            int left = cols[0].Value.Left;
            var rowRect = new Rectangle(left, HeaderHeight + AutoScrollPosition.Y + row * rowHeight, 0, rowHeight);
            if (column == cols[0].Key && pt.X < left + Indent(level))
            {
                bool button = OptionsView.ShowButtons && node.Children.Count > 0 && ButtonBounds(rowRect, level).Contains(new Point(pt.X, rowRect.Y + rowHeight / 2));
                return new TreeListHitInfo(button ? HitInfoType.Button : HitInfoType.None, node, column);
            }
            return new TreeListHitInfo(HitInfoType.Cell, node, column);
        }

        void MakeVisible(TreeListNode node)
        {
            for (var p = node == null ? null : node.ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) p.Expanded = true;
            int i = node == null ? -1 : Rows().IndexOf(node);
            if (i < 0) return;
            int y = i * rowHeight, top = -AutoScrollPosition.Y, room = ClientSize.Height - HeaderHeight;
            if (y < top) AutoScrollPosition = new Point(-AutoScrollPosition.X, y);
            else if (y + rowHeight > top + room) AutoScrollPosition = new Point(-AutoScrollPosition.X, y + rowHeight - room);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var cols = ColumnBounds();
            List<TreeListNode> rows = Rows();
            int first = Math.Max(0, -AutoScrollPosition.Y / rowHeight);
            for (int r = first; r < rows.Count; r++)
            {
                int y = HeaderHeight + AutoScrollPosition.Y + r * rowHeight;
                if (y > ClientSize.Height) break;
                PaintRow(g, rows[r], y, cols);
            }
            if (HeaderHeight == 0) return;
            foreach (var c in cols)
            {
                Rectangle b = c.Value;
                g.FillRectangle(SystemBrushes.Control, b);
                ControlPaint.DrawBorder3D(g, b, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                Image img = ColumnsImageList != null && c.Key.ImageIndex >= 0 ? ColumnsImageList[c.Key.ImageIndex] : null;
                if (img != null)
                {
                    int x = c.Key.ImageAlignment == StringAlignment.Center ? b.X + (b.Width - img.Width) / 2 : c.Key.ImageAlignment == StringAlignment.Far ? b.Right - img.Width - 2 : b.X + 2;
                    g.DrawImage(img, x, b.Y + (b.Height - img.Height) / 2, img.Width, img.Height);
                }
                else
                    using (var f = c.Key.AppearanceHeader.Format(HorzAlignment.Near))
                        g.DrawString(c.Key.HeaderText, Font, SystemBrushes.ControlText, Rectangle.Inflate(b, -2, 0), f);
            }
            int right = cols.Count > 0 ? cols[cols.Count - 1].Value.Right : 0;
            if (right < ClientSize.Width) g.FillRectangle(SystemBrushes.Control, right, 0, ClientSize.Width - right, HeaderHeight);
        }

        void PaintRow(Graphics g, TreeListNode node, int y, List<KeyValuePair<TreeListColumn, Rectangle>> cols)
        {
            if (cols.Count == 0) return;
            var row = new Rectangle(cols[0].Value.Left, y, ClientSize.Width - cols[0].Value.Left, rowHeight);
            AppearanceObject fr = Appearance.FocusedRow;
            if (node == focused || node.Selected)
                using (var b = new SolidBrush(fr.Options.UseBackColor ? fr.BackColor : SystemColors.Highlight))
                    g.FillRectangle(b, row);
            Color fore = node == focused || node.Selected ? (fr.Options.UseForeColor ? fr.ForeColor : fr.Options.UseBackColor ? ForeColor : SystemColors.HighlightText) : ForeColor;
            int level = Level(node);
            if (OptionsView.ShowButtons && node.Children.Count > 0 && (level > 0 || OptionsView.ShowRoot))
            {
                var e = new CustomDrawNodeButtonEventArgs(g, ButtonBounds(row, level), node);
                if (CustomDrawNodeButton != null) CustomDrawNodeButton(this, e);
                if (!e.Handled)
                {
                    Rectangle b = Rectangle.Inflate(e.Bounds, -2, -2);
                    g.FillRectangle(SystemBrushes.Window, b);
                    g.DrawRectangle(SystemPens.ControlDark, b);
                    g.DrawLine(SystemPens.ControlText, b.Left + 2, b.Top + b.Height / 2, b.Right - 2, b.Top + b.Height / 2);
                    if (!node.Expanded) g.DrawLine(SystemPens.ControlText, b.Left + b.Width / 2, b.Top + 2, b.Left + b.Width / 2, b.Bottom - 2);
                }
            }
            for (int i = 0; i < cols.Count; i++)
            {
                TreeListColumn column = cols[i].Key;
                Rectangle cell = new Rectangle(cols[i].Value.X, y, cols[i].Value.Width, rowHeight);
                if (i == 0) { cell.X += Indent(level); cell.Width -= Indent(level); }
                PaintCell(g, node, column, cell, fore);
                if (OptionsView.ShowVertLines) g.DrawLine(SystemPens.ControlLight, cell.Right - 1, y, cell.Right - 1, y + rowHeight);
            }
            if (OptionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
        }

        void PaintCell(Graphics g, TreeListNode node, TreeListColumn column, Rectangle cell, Color fore)
        {
            var dv = new GetNodeDisplayValueEventArgs(column, node, GetValue(node, column));
            if (GetNodeDisplayValue != null) GetNodeDisplayValue(this, dv);
            var ce = new GetCustomNodeCellEditEventArgs(column, node, column.ColumnEdit);
            if (CustomNodeCellEdit != null) CustomNodeCellEdit(this, ce);
            var combo = ce.RepositoryItem as RepositoryItemImageComboBox;
            ImageComboBoxItem item = combo == null ? null : combo.Find(dv.Value);
            string text = item != null ? item.Description : column.Format.Text(dv.Value);
            var e = new CustomDrawNodeCellEventArgs(g, cell, column, node, text);
            if (CustomDrawNodeCell != null) CustomDrawNodeCell(this, e);
            if (e.Handled) return;
            var picture = ce.RepositoryItem as RepositoryItemPictureEdit;
            Image img = picture != null ? picture.Cached(dv.Value) : item != null && combo.LargeImages != null ? combo.LargeImages[item.ImageIndex] : null;
            if (img != null)
            {
                float k = Math.Min(1f, Math.Min((float)cell.Width / img.Width, (float)cell.Height / img.Height));
                int w = (int)(img.Width * k), h = (int)(img.Height * k);
                g.DrawImage(img, cell.X + (cell.Width - w) / 2, cell.Y + (cell.Height - h) / 2, w, h);
                return;
            }
            if (combo != null || picture != null) return;
            Font font = Font;
            foreach (var fc in FormatConditions)
                if ((fc.Column == null || fc.Column == column) && fc.Holds(this, node))
                {
                    if (fc.Appearance.Options.UseForeColor) fore = fc.Appearance.ForeColor;
                    if (fc.Appearance.Options.UseFont && fc.Appearance.Font != null) font = fc.Appearance.Font;
                }
            using (var b = new SolidBrush(fore))
            using (var f = column.AppearanceCell.Format(dv.Value is string || dv.Value == null ? HorzAlignment.Near : HorzAlignment.Far))
                g.DrawString(text, font, b, Rectangle.Inflate(cell, -2, 0), f);
        }

        protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); Invalidate(); }

        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); Invalidate(); }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Changed(); }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            List<TreeListNode> rows = Rows();
            int i = rows.IndexOf(focused);
            if (e.KeyCode == Keys.Up && i > 0) FocusedNode = rows[i - 1];
            if (e.KeyCode == Keys.Down && i + 1 < rows.Count) FocusedNode = rows[i + 1];
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (hit.HitInfoType == HitInfoType.Column)
            {
                Rectangle b = ColumnBounds().First(c => c.Key == hit.Column).Value;
                if (e.X > b.Right - 4 && hit.Column.OptionsColumn.AllowSize && !hit.Column.OptionsColumn.FixedWidth)
                {
                    sizing = hit.Column;
                    sizingStart = e.X - hit.Column.Width;
                    state = TreeListState.ColumnSizing;
                }
                return;
            }
            if (hit.Node == null) return;
            if (hit.HitInfoType == HitInfoType.Button) { hit.Node.Expanded = !hit.Node.Expanded; return; }
            bool multi = OptionsSelection.MultiSelect;
            if (multi && ModifierKeys == Keys.Control) { hit.Node.Selected = !hit.Node.Selected; Focus(hit.Node, true); }
            else if (multi && ModifierKeys == Keys.Shift && focused != null)
            {
                List<TreeListNode> rows = Rows();
                int a = rows.IndexOf(focused), b = rows.IndexOf(hit.Node);
                Selection.Clear();
                Selection.AddRange(rows.GetRange(Math.Min(a, b), Math.Abs(a - b) + 1));
                Focus(hit.Node, true);
            }
            else FocusedNode = hit.Node;
            dragNode = hit.Node;
            dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (sizing != null) { sizing.Width = Math.Max(sizing.MinWidth, e.X - sizingStart); return; }
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            Cursor = hit.HitInfoType == HitInfoType.Column && hit.Column.OptionsColumn.AllowSize && !hit.Column.OptionsColumn.FixedWidth
                && e.X > ColumnBounds().First(c => c.Key == hit.Column).Value.Right - 4 ? Cursors.VSplit : Cursors.Default;
            Size d = SystemInformation.DragSize;
            if (dragNode == null || e.Button != MouseButtons.Left || !OptionsBehavior.DragNodes
                || (Math.Abs(e.X - dragStart.X) <= d.Width && Math.Abs(e.Y - dragStart.Y) <= d.Height)) return;
            TreeListNode node = dragNode;
            dragNode = null;
            AllowDrop = true;
            state = TreeListState.NodeDragging;
            try { DoDragDrop(node, DragDropEffects.Move); }
            finally { state = TreeListState.Regular; }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            sizing = null;
            dragNode = null;
            if (state == TreeListState.ColumnSizing) state = TreeListState.Regular;
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || !OptionsMenu.EnableColumnMenu || CalcHitInfo(e.Location).HitInfoType != HitInfoType.Column) return;
            var menu = new ContextMenuStrip();
            foreach (var c in Columns.Where(x => x.OptionsColumn.ShowInCustomizationForm))
            {
                TreeListColumn column = c;
                var mi = new ToolStripMenuItem(c.CustomizationCaption ?? c.HeaderText) { Checked = c.Visible };
                mi.Click += (s, a) => column.Visible = !column.Visible;
                menu.Items.Add(mi);
            }
            menu.Show(this, e.Location);
        }

        protected override void OnDragEnter(DragEventArgs e) { e.Effect = DragDropEffects.Move; base.OnDragEnter(e); }

        protected override void OnDragOver(DragEventArgs e) { e.Effect = DragDropEffects.Move; base.OnDragOver(e); }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var node = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            TreeListNode target = CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node;
            if (e.Effect != DragDropEffects.Move || node == null || node.Tree != this || target == null) return;
            for (TreeListNode p = target; p != null; p = p.ParentNode) if (p == node) return;
            (node.ParentNode == null ? roots : node.ParentNode.Children).Remove(node);
            node.ParentNode = target;
            target.Children.Add(node);
            if (node.Record != null && target.Record != null)
            {
                PropertyDescriptor p = TypeDescriptor.GetProperties(node.Record).Find(ParentFieldName, false);
                if (p != null && !p.IsReadOnly) p.SetValue(node.Record, GetFieldOf(target.Record, KeyFieldName));
            }
            Changed();
        }
    }
}
