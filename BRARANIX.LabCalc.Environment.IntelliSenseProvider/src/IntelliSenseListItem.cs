/*
 * One completion entry: its label, whether it is a final word or a path step leading to more
 * choices, and its dictionary. For a terminal, that dictionary holds the word. For a non-terminal,
 * it is the child dictionary the label names, which the provider uses when it rebuilds path text.
 */
namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public class IntelliSenseListItem
    {
        private ItemDictionary owningDictionaryValue;

        private IntelliSenseListItemType itemTypeValue = IntelliSenseListItemType.Undefined;

        private string itemLabelValue = string.Empty;

        public IntelliSenseListItem(IntelliSenseListItemType itemType, string itemLabel, ItemDictionary owningDictionary)
        {
            itemTypeValue = itemType;
            itemLabelValue = itemLabel;
            owningDictionaryValue = owningDictionary;
        }

        public IntelliSenseListItemType ItemType
        {
            get
            {
                return itemTypeValue;
            }
        }

        public string ItemLabel
        {
            get
            {
                return itemLabelValue;
            }
        }

        public ItemDictionary OwningDictionary
        {
            get
            {
                return owningDictionaryValue;
            }
        }
    }
}
