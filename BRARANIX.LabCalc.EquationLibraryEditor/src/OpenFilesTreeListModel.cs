/*
 * Builds a tree of open files in which each node holds a name, a full path, its parent's ID, and
 * both its child nodes and their IDs. IDs come from a static counter shared by all instances, so
 * they start at 1 and increase with each node created; roots get parent ID -1. Nodes are created
 * only through AddRoot and AddChild.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class OpenFilesTreeListModel
    {
        private static int id = 0;

        // Private constructor
        private OpenFilesTreeListModel(string name, string fullPath, int parentID = -1)
        {
            ID = ++id;
            // A null name or path is stored as an empty string.
            Name = name ?? string.Empty;
            FullPath = fullPath ?? string.Empty;
            ParentID = parentID;
            Children = new List<int>();
            Nodes = new List<OpenFilesTreeListModel>();
        }

        #region Properties

        public int ID { get; private set; }

        public string Name { get; private set; }

        public string FullPath { get; private set; }

        public int ParentID { get; private set; }

        public List<int> Children { get; private set; }

        [Browsable(false)]
        public List<OpenFilesTreeListModel> Nodes { get; private set; }

        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Safely creates an OpenFilesTreeListModel of type Root
        /// </summary>
        public static OpenFilesTreeListModel AddRoot(string name, string fullPath)
        {
            // Returns null instead of throwing if construction fails.
            OpenFilesTreeListModel root = null;
            try
            {
                root = new OpenFilesTreeListModel(name, fullPath);
            }
            catch { }
            return root;
        }

        public OpenFilesTreeListModel AddChild(string name, string fullPath)
        {
            OpenFilesTreeListModel child = null;
            try
            {
                child = new OpenFilesTreeListModel(name, fullPath, ID);
                // Nodes and Children are appended together, so the i-th ID in Children belongs to
                // the i-th node.
                Nodes.Add(child);
                Children.Add(child.ID);
            }
            catch { }
            return child;
        }

        public void SortChildren()
        {
            // Sorting with the comparer and then reversing leaves the children in the opposite of
            // the comparer's order, and Children is rebuilt to match.
            Nodes.Sort(new OpenFilesTreeListModelComparer());
            Nodes.Reverse();
            Children.Clear();
            foreach (var node in Nodes)
            {
                Children.Add(node.ID);
            }
        }

        #endregion
        #endregion
    }
}
