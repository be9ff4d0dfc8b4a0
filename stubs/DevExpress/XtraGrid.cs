// Stand-in for DevExpress controls (DevExpress.XtraGrid): GridControl and GridView as 001_ZalreZo uses them,
// shown in a System.Windows.Forms DataGridView. Not DevExpress code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value }
    public enum FormatConditionEnum { None, Expression }

    public class ViewRepositoryCollection : List<BaseView> { }

    /// <summary>Shows its MainView's columns over DataSource, sorted by the view's SortInfo.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
            EditMode = DataGridViewEditMode.EditOnEnter, BackgroundColor = System.Drawing.SystemColors.Window
        };
        object dataSource;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.DataError += (s, e) => e.ThrowException = false;
            Grid.CurrentCellDirtyStateChanged += (s, e) => { if (Grid.CurrentCell is DataGridViewComboBoxCell) Grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Grid.CellContentClick += (s, e) =>
            {
                var b = e.ColumnIndex < 0 ? null : Grid.Columns[e.ColumnIndex].Tag as EditorButton;
                foreach (var c in MainView.Columns)
                {
                    var edit = c.ColumnEdit as RepositoryItemButtonEdit;
                    if (b != null && edit != null && edit.Buttons.Contains(b)) edit.OnButtonClick(edit, new ButtonPressedEventArgs(b));
                }
            };
        }

        public GridView MainView { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public object DataSource { get { return dataSource; } set { dataSource = value; RefreshDataSource(); } }

        /// <summary>Reads DataSource again and sorts it; the focused record stays focused.</summary>
        public void RefreshDataSource()
        {
            if (Grid.Columns.Count == 0) MainView.CreateColumns(Grid);
            object current = MainView.GetFocusedRow();
            var list = dataSource as IList;
            IList rows = null;
            if (list != null)
            {
                rows = (IList)Activator.CreateInstance(list.GetType());
                IEnumerable<object> sorted = list.Cast<object>();
                foreach (var si in MainView.SortInfo)
                {
                    GridColumnSortInfo s = si;
                    Func<object, object> key = o => TypeDescriptor.GetProperties(o).Find(s.Column.FieldName, false).GetValue(o);
                    sorted = s.SortOrder == ColumnSortOrder.Descending ? sorted.OrderByDescending(key) : sorted.OrderBy(key);
                }
                foreach (var o in sorted.ToList()) rows.Add(o);
            }
            Grid.DataSource = rows;
            for (int i = 0; rows != null && i < rows.Count; i++)
                if (rows[i] == current) Grid.CurrentCell = Grid.Rows[i].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool ShowInCustomizationForm { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; }
        public bool AllowFilter { get; set; }
    }

    public class GridColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
    }

    public class GridColumnCollection : List<GridColumn> { }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        internal GridColumn Column;
        internal ColumnSortOrder SortOrder;
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo> { }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowQuickHideColumns { get; set; }
        public bool AllowSort { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool AllowZoomDetail { get; set; }
    }

    public class GridOptionsView
    {
        public bool ShowGroupExpandCollapseButtons { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; } = true;
    }

    public class GridView : BaseView
    {
        public GridControl GridControl { get; set; }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public object GetFocusedRow()
        {
            DataGridViewRow row = GridControl == null ? null : GridControl.Grid.CurrentRow;
            return row == null ? null : row.DataBoundItem;
        }

        /// <summary>A DataGridView column per visible column; a combo editor's items are the combo column's items,
        /// and each of its other buttons is a button column that raises its ButtonClick.</summary>
        internal void CreateColumns(DataGridView grid)
        {
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            foreach (var c in Columns.Where(x => x.Visible).OrderBy(x => x.VisibleIndex))
            {
                var combo = c.ColumnEdit as RepositoryItemComboBox;
                DataGridViewColumn col = combo == null ? (DataGridViewColumn)new DataGridViewTextBoxColumn() : new DataGridViewComboBoxColumn { FlatStyle = FlatStyle.Flat };
                col.HeaderText = c.Caption;
                col.DataPropertyName = c.FieldName;
                col.Width = c.Width;
                col.ReadOnly = !c.OptionsColumn.AllowEdit;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns.Add(col);
                if (combo == null) continue;
                var items = ((DataGridViewComboBoxColumn)col).Items;
                foreach (var o in combo.Items) items.Add(o);
                combo.Items.List = items;
                foreach (var b in combo.Buttons.Where(x => x.Kind != ButtonPredefines.Combo))
                    grid.Columns.Add(new DataGridViewButtonColumn { Tag = b, Width = 22, HeaderText = "", Text = "…", UseColumnTextForButtonValue = true, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
        }
    }
}
