/*
 * Tree nodes for a DevExpress TreeList. AddMappingTreeListNode carries a node type, a mapping name
 * and an availability flag that starts as true. MappingTreeListNode holds an equation storage
 * entity or a map item and derives its NodeType from whichever was assigned last. It also carries
 * display data such as unit, section, icon, and mapping, channel, error and warning counts. Both
 * classes keep a one-way IsInitialized flag.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using DevExpress.XtraTreeList.Nodes;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    internal class AddMappingTreeListNode : TreeListNode
    {
        private bool isInitializedValue;

        public AddMappingTreeListNode(int id, TreeListNodes owner)
            : base(id, owner)
        {
            IsAvailable = true;
        }

        /// <summary>
        /// Works as a latch: it can change from false to true, but assigning false afterwards is
        /// ignored.
        /// </summary>
        public bool IsInitialized { get => isInitializedValue;
            set
            {
                if (!isInitializedValue && value)
                {
                    isInitializedValue = value;
                }
            }
        }

        public AddMappingTreeListNodeType NodeType { get; set; }

        public string MappingName { get; set; }

        public bool IsAvailable { get; set; }
    }

    public class MappingTreeListNode : TreeListNode
    {
        private EquationStorageEntity equationStorageEntityValue;
        private MapItem mapItemValue;
        private bool isInitializedValue;

        public MappingTreeListNode(int id, TreeListNodes owner)
            : base(id, owner)
        {
        }

        public EquationStorageEntity EquationStorageEntity
        {
            get { return equationStorageEntityValue; }
            set
            {
                // NodeType is recomputed before the field is stored, and the MapItem field is left
                // as it is, so NodeType reflects whichever of the two setters ran last.
                SetNodeType(value);

                equationStorageEntityValue = value;
            }
        }
        public MapItem MapItem
        {
            get { return mapItemValue; }
            set
            {
                SetNodeType(value);

                mapItemValue = value;
            }
        }

        /// <summary>
        /// Same latch as in AddMappingTreeListNode: once true, it stays true.
        /// </summary>
        public bool IsInitialized { get => isInitializedValue;
            set
            {
                if (!isInitializedValue && value)
                {
                    isInitializedValue = value;
                }
            }
        }

        public MappingTreeListNodeType NodeType { get; private set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Unit { get; set; }

        public string Section { get; set; }

        public bool IsVirtualNode { get; set; }

        public int MappingsCount { get; set; }

        public string IconName { get; set; }

        public int ChannelsCount { get; set; }

        public int MappingErrorsCount { get; set; }

        public int MappingWarningsCount { get; set; }

        public bool? IsPropertyMapping { get; set; }

        /// <summary>
        /// Write-only: true forces PermutedChannel, and false leaves the current NodeType
        /// unchanged; a later EquationStorageEntity or MapItem assignment overwrites it.
        /// </summary>
        public bool IsPermutedChannel { set => NodeType = value ? MappingTreeListNodeType.PermutedChannel : NodeType; }

        public bool IsInputNode { get; set; }

        public bool IsExportNode { get; set; }

        /// <summary>
        /// Only virtual nodes can have their type set directly, and only to Section or Channel.
        /// Returns a localized message when it refuses and an empty string on success.
        /// </summary>
        public string SetVirtualNodeType(MappingTreeListNodeType nodeType)
        {
            var errorMessage = string.Empty;

            if (!IsVirtualNode)
            {
                return Strings.NodeRepresentsRealEntity;
            }

            if (nodeType != MappingTreeListNodeType.Section && nodeType != MappingTreeListNodeType.Channel)
            {
                return Strings.VirtualNodeCanBeCreatedForSectOrCh;
            }

            NodeType = nodeType;
            return errorMessage;
        }

        private void SetNodeType(EquationStorageEntity equationStorageEntity)
        {
            if (equationStorageEntity == null)
            {
                NodeType = MappingTreeListNodeType.Undefined;
                return;
            }

            switch (equationStorageEntity.EntityType)
            {
                case EquationEntity.Storage:
                    NodeType = MappingTreeListNodeType.Storage;
                    break;
                case EquationEntity.Section:
                    NodeType = MappingTreeListNodeType.Section;
                    break;
                case EquationEntity.Channel:
                    var channel = equationStorageEntity as EquationChannel;
                    // Channel entities are cast to EquationChannel so patterned channels can be
                    // told apart from plain ones.
                    NodeType = channel.IsPatterned ? MappingTreeListNodeType.PatternedChannel : MappingTreeListNodeType.Channel;
                    break;
                // Any and unknown entity types both map to Undefined.
                case EquationEntity.Any:
                    NodeType = MappingTreeListNodeType.Undefined;
                    break;
                default:
                    NodeType = MappingTreeListNodeType.Undefined;
                    break;
            }
        }

        private void SetNodeType(MapItem mapItem)
        {
            if (mapItem == null)
            {
                NodeType = MappingTreeListNodeType.Undefined;
                return;
            }

            // Any non-null map item makes this a Mapping node.
            NodeType = MappingTreeListNodeType.Mapping;
        }
    }
}
