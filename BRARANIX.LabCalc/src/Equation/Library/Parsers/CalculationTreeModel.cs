/*
 * Builds a graph of equation channels and gives each one a height. Leaves, which are channels
 * without child channels, are height 0, and every parent sits above its deepest child. AddParents
 * fills the map by walking ChildrenChannels from a start channel and recording each child's
 * parents. MeasureInHeight then runs once, climbing from every leaf along those parent links to
 * store each node's height and the overall Height. GetByHeight needs that measurement, while
 * GetLeaves, GetRoots and GetFuntions read the map or the channels directly.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Math = System.Math;
using Strings = BRARANIX.LabCalc.Environment.Localizaton.Strings;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    internal sealed class CalculationTreeModel
    {
        #region Fields

        /// <summary>
        /// Stays -1 until measured; after that it is one more than the largest node height, so a
        /// chain of three channels gives 3.
        /// </summary>
        private int height = -1;
        /// <summary>
        /// Each value holds the channels that list the key among their ChildrenChannels, and the
        /// key's height.
        /// </summary>
        private Dictionary<EquationChannel, EquationNode> adjacencyList;

        #endregion Fields


        #region Constructors

        public CalculationTreeModel()
        {
            this.adjacencyList = new Dictionary<EquationChannel, EquationNode>();
        }

        #endregion Constructors


        #region Property

        public int Height
        {
            get
            {
                return this.height;
            }
        }

        #endregion Property


        #region Public Methods

        /// <summary>
        /// Recursively add parents for childen in <see cref="EquationChannel.ChildrenChannels"/>
        /// </summary>
        public string AddParents(
            EquationChannel targetEquation,
#pragma warning disable IDE0060 // Remove unused parameter
            EquationChannel parentEquation = null)
#pragma warning restore IDE0060 // Remove unused parameter
        {
            var errorMessage = string.Empty;
            if (targetEquation == null)
            {
                errorMessage = string.Format(Strings.CalcTreeEmptyValue, targetEquation);
                return errorMessage;
            }

            if (!this.adjacencyList.ContainsKey(targetEquation))
            {
                this.adjacencyList.Add(targetEquation, EquationNode.Empty);
            }

            foreach (var child in targetEquation.ChildrenChannels)
            {
                // Only a child seen for the first time is walked, so a shared child, or one
                // reached again through a cycle, is not descended twice and the recursion ends.
                if (!this.adjacencyList.ContainsKey(child))
                {
                    this.adjacencyList.Add(child, EquationNode.Empty);
                    errorMessage = this.AddParents(child, targetEquation);

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        return errorMessage;
                    }
                }

                // Runs for new and known children alike; Parents is a set, so repeated calls store
                // each link once.
                this.adjacencyList[child].Parents.Add(targetEquation);
            }
            return errorMessage;
        }

        /// <summary>
        /// Measures height of calculation tree
        /// and stores the height of every node
        /// </summary>
        public string MeasureInHeight()
        {
            // A second call returns a message and keeps the stored heights.
            if (this.height > -1)
            {
                return Strings.CalcTreeAlreadyMeasured;
            }

            this.height = 0;

            var nodesMeasured = new List<EquationNode>();
            // A node gets a height only if some leaf reaches it through parent links; a node with
            // no leaf anywhere below it stays unmeasured, and the count check below reports that.
            var leaves = this.GetLeaves();
            foreach (var leaf in leaves)
            {
                // A node reached along several paths keeps the longest: if A has children B and C
                // and B has child C, then C is 0, B is 1 and A is 2.
                this.MeasureTreeHeightRecursive(leaf, 0, nodesMeasured);
            }
            if (nodesMeasured.Count != this.adjacencyList.Count)
            {
                return Strings.CalcTreeNotAllChannelsWereCalculatedInHeight;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the functions referenced by <paramref name="target"/>,
        /// and by all its children when <paramref name="searchInDepth"/> is set, as a set of <see cref="Function"/>
        /// </summary>
        public ISet<Function> GetFuntions(EquationChannel target, bool searchInDepth, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (target == null)
            {
                errorMessage = Strings.CalcTreeBuilderEqChannelNotInitialized;
                return new HashSet<Function>();
            }
            // A channel missing from the map still has its functions collected below; only the
            // message tells the caller.
            if (!this.adjacencyList.ContainsKey(target))
            {
                errorMessage = string.Format(Strings.CalcTreeBuilderNoEqChannel_, target);
            }

            var funcs = new HashSet<Function>();
            if (!searchInDepth)
            {
                if (target.ChildrenFunctions != null)
                {
                    funcs.UnionWith(target.ChildrenFunctions);
                }
            }
            else
            {
                CollectItemsRecursively(target, funcs);
            }
            return funcs;
        }

        /// <summary>
        /// Checks if model contains given key
        /// </summary>
        public bool Contains(EquationChannel key)
        {
            return this.adjacencyList.ContainsKey(key);
        }

        /// <summary>
        /// Returns collection of <see cref="EquationChannel"/> contained in height tree with hight <paramref name="level"/>
        /// </summary>
        public string GetByHeight(int level, out ISet<EquationChannel> heightTree)
        {
            heightTree = new HashSet<EquationChannel>();
            var errorMessage = string.Empty;

            // An invalid level sets the message but the scan still runs; LayeredCalcTree drops the
            // set whenever the message is not empty.
            if (level < 0 || level >= this.height)
            {
                errorMessage = string.Format(Strings.CalcTreeNotValidLevelValue_, level);
            }

            foreach (var element in this.adjacencyList)
            {
                if (element.Value.Height == level)
                {
                    heightTree.Add(element.Key);
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Search for all leaves in tree
        /// and add it to collection
        /// </summary>
        public ISet<EquationChannel> GetLeaves()
        {
            var leaves = new HashSet<EquationChannel>();
            foreach (var element in this.adjacencyList)
            {
                if (element.Key.ChildrenChannels == null || element.Key.ChildrenChannels.Count == 0)
                {
                    leaves.Add(element.Key);
                }
            }

            return leaves;
        }

        /// <summary>
        /// Returns the channels that no channel lists as a child. If every channel has a parent, as
        /// when all lie on a cycle, or if the map is empty, it throws LabCalcException.
        /// </summary>
        public ISet<EquationChannel> GetRoots()
        {
            var result = new HashSet<EquationChannel>();
            foreach (var element in this.adjacencyList)
            {
                if (element.Value.Parents == null || element.Value.Parents.Count == 0)
                {
                    result.Add(element.Key);
                }
            }
            if (result.Count == 0)
            {
                throw new LabCalcException(Strings.CalcTreeNoRoots, ConsoleExitCode.UnknownException);
            }
            return result;
        }
        #endregion Public Methods


        #region Helpers

        /// <summary>
        /// Follows ChildrenChannels with a visited set, so a shared child is walked once and a
        /// cycle ends when it reaches a channel already seen.
        /// </summary>
        private void CollectItemsRecursively(EquationChannel startPoint, ISet<Function> gatheredItems)
        {
            this.CollectItemsRecursively(startPoint, gatheredItems, new HashSet<EquationChannel>());
        }

        private void CollectItemsRecursively(EquationChannel startPoint, ISet<Function> gatheredItems, ISet<EquationChannel> visited)
        {
            if (!visited.Add(startPoint))
            {
                return;
            }
            if (startPoint.ChildrenFunctions != null)
            {
                gatheredItems.UnionWith(startPoint.ChildrenFunctions);
            }
            foreach (var ch in startPoint.ChildrenChannels)
            {
                this.CollectItemsRecursively(ch, gatheredItems, visited);
            }
        }

        private void MeasureTreeHeightRecursive(EquationChannel target, int height, List<EquationNode> nodesMeasured)
        {
            // The channel is expected in the map, since it comes from GetLeaves or from a Parents
            // set, and both are filled by AddParents.
            var node = this.adjacencyList[target];
            node.Height = System.Math.Max(node.Height, height);
            this.height = System.Math.Max(node.Height + 1, this.height);
            // More than 30 levels is reported as a circular dependency. This can come from a real
            // chain, or from a cycle above a leaf that raises heights on every round; for such a
            // cycle this throw is what ends the recursion.
            if (this.height > 30)
            {
                throw new LabCalcException(
                    string.Format(
                        Strings.CalcTreeCircularDependency_,
                        target.StorageLocationHistory.Count > 0 ? Path.GetFileNameWithoutExtension(target.StorageLocationHistory[0]) : string.Empty,
                        target.Section.Name,
                        target.Name),
                    ConsoleExitCode.UnknownException);
            }
            // The list is compared with the map size at the end, so each node is added once.
            if (!nodesMeasured.Contains(node))
            {
                nodesMeasured.Add(node);
            }
            foreach (var parent in node.Parents)
            {
                // The passed height, not the stored one, goes up; Max keeps any larger height
                // already stored.
                this.MeasureTreeHeightRecursive(parent, height + 1, nodesMeasured);
            }
        }
        #endregion Helpers

        /// <summary>
        /// Per-channel record in the map: its height, -1 until measured, and the set of parent
        /// channels.
        /// </summary>
        private sealed class EquationNode
        {
            #region Public Properties

            public int Height { get; set; } = -1;

            /// <summary>
            /// Returns a new node each time, so every map entry gets its own Parents set.
            /// </summary>
            public static EquationNode Empty
            {
                get { return new EquationNode(); }
            }

            public ISet<EquationChannel> Parents { get; } = new HashSet<EquationChannel>();
            #endregion Properties
        }
    }
}
