using System;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LabCalc.Tests")]

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    /// <summary>
    /// In-memory tree of the tracker file: root (file), sections, contexts, frames.
    /// </summary>
    internal class TreeNode<T>
    {
        public TreeNode(T data)
        {
            Data = data;
            Children = new List<TreeNode<T>>();
        }

        public T Data { get; set; }
        public TreeNode<T> Parent { get; set; }
        public ICollection<TreeNode<T>> Children { get; set; }

        public TreeNode<T> AddChild(T child)
        {
            var childNode = new TreeNode<T>(child) { Parent = this };
            Children.Add(childNode);
            return childNode;
        }

        /// <summary>
        /// First node, this one or a descendant in depth-first order, that matches.
        /// </summary>
        public TreeNode<T> FindTreeNode(Func<TreeNode<T>, bool> predicate)
        {
            if (predicate(this))
                return this;
            foreach (var child in Children)
            {
                var found = child.FindTreeNode(predicate);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
