// Stand-in for the Paravit list view (an ObjectListView), which is not served under any name.
// Written from the program's calls: a virtual ListView that shows a row per object, reads each
// cell from the object's property named by the column's AspectName, and binds the row's check box
// to the bool property named by CheckedAspectName, both ways.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Paravit
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public bool FillsFreeSpace { get; set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu
        }

        private readonly List<object> objects = new List<object>();

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        public string CheckedAspectName { get; set; }

        /// <summary>
        /// Only CheckedAspectName and the columns' AspectName and FillsFreeSpace change what this
        /// stub shows. This property and the other display settings down to UseSubItemCheckBoxes
        /// are only stored and never read. In the library's list view they take effect: for
        /// example, RowHeight sets the height of each row and HighlightBackgroundColor colours the
        /// selected rows.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }

        public bool HeaderUsesThemes { get; set; }

        public bool HeaderWordWrap { get; set; }

        public Color HighlightBackgroundColor { get; set; }

        public Color HighlightForegroundColor { get; set; }

        public bool IncludeColumnHeadersInCopy { get; set; }

        public int RowHeight { get; set; }

        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

        public bool ShowImagesOnSubItems { get; set; }

        public bool UseSubItemCheckBoxes { get; set; }

        public ListViewItem SelectedItem
        {
            get { return SelectedIndices.Count == 1 ? Items[SelectedIndices[0]] : null; }
        }

        public void AddObjects(ICollection modelObjects)
        {
            foreach (object modelObject in modelObjects)
            {
                objects.Add(modelObject);
            }
            VirtualListSize = objects.Count;
            Invalidate();
        }

        public void RefreshObject(object modelObject)
        {
            if (objects.Contains(modelObject))
            {
                Invalidate();
            }
        }

        public new void Clear()
        {
            objects.Clear();
            VirtualListSize = 0;
            SelectedIndices.Clear();
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            object modelObject = objects[e.ItemIndex];
            ListViewItem item = new ListViewItem(GetCell(modelObject, 0));
            for (int i = 1; i < Columns.Count; i++)
            {
                item.SubItems.Add(GetCell(modelObject, i));
            }
            if (!string.IsNullOrEmpty(CheckedAspectName))
            {
                item.Checked = Equals(GetAspect(modelObject, CheckedAspectName), true);
            }
            e.Item = item;
            base.OnRetrieveVirtualItem(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (CheckBoxes && !string.IsNullOrEmpty(CheckedAspectName) && hit.Item != null && e.X < hit.Item.Bounds.Left + 20)
            {
                object modelObject = objects[hit.Item.Index];
                modelObject.GetType().GetProperty(CheckedAspectName).SetValue(modelObject, !hit.Item.Checked);
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            foreach (ColumnHeader column in Columns)
            {
                if (column is OLVColumn olvColumn && olvColumn.FillsFreeSpace)
                {
                    int others = 0;
                    foreach (ColumnHeader other in Columns)
                    {
                        others += other == column ? 0 : other.Width;
                    }
                    column.Width = Math.Max(olvColumn.Width, ClientSize.Width - others - 4);
                }
            }
        }

        private string GetCell(object modelObject, int column)
        {
            OLVColumn olvColumn = Columns[column] as OLVColumn;
            object value = olvColumn == null ? null : GetAspect(modelObject, olvColumn.AspectName);
            return value == null ? "" : value.ToString();
        }

        private static object GetAspect(object modelObject, string aspectName)
        {
            return string.IsNullOrEmpty(aspectName) ? null : modelObject.GetType().GetProperty(aspectName)?.GetValue(modelObject);
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
