/*
 * A tree of completion words. Each node has a name, the tokenizer that follows that name in text,
 * terminal words and child nodes; the root has empty name and tokenizer. AddItem splits an entry
 * at its first tokenizer and stores the rest under the matching child, so "Const.Pi" with "."
 * becomes child Const holding terminal Pi. DeTokenize walks a typed path down the tree,
 * GetListItems filters one level by prefix, and both build the items the provider shows.
 * GetItemString and GetParentItemString rebuild path text for insertion.
 */
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public class ItemDictionary
    {
        private List<ItemDictionary> childrenValue;

        private ItemDictionary parentValue;

        private string nameValue = string.Empty;

        /// <summary>
        /// Final words at this level; null until the first is added.
        /// </summary>
        private List<string> terminalItemsValue = null;

        /// <summary>
        /// Separator that follows this node's name in a path.
        /// </summary>
        private string tokenizerValue = string.Empty;

        /// <summary>
        /// Distinct non-empty child tokenizers, rebuilt by UpdateTokenizers.
        /// </summary>
        private List<string> currentTokenizersValue = new List<string>();

        public ItemDictionary(string name, string tokenizer, ItemDictionary parent)
        {
            nameValue = name;
            tokenizerValue = tokenizer;
            parentValue = parent;
        }

        public string Name
        {
            get
            {
                return nameValue;
            }
        }

        public ItemDictionary Parent
        {
            get
            {
                return parentValue;
            }
        }

        public string Tokenizer
        {
            get
            {
                return tokenizerValue;
            }
        }

        /// <summary>
        /// Adds one entry, recursing once per tokenizer occurrence. With no tokenizer in the entry,
        /// or an empty tokenizer, the entry is a terminal here; duplicates are skipped by exact
        /// comparison. "Const." creates the child and adds nothing to it. Children match on name
        /// and tokenizer together, so one name with two tokenizers gives two children.
        /// </summary>
        public void AddItem(string newItem, string tokenizationValue)
        {
            try
            {
                if (string.IsNullOrEmpty(newItem)) return;

                bool updateTokenizers = false;

                int tokenizerIndex = newItem.IndexOf(tokenizationValue);

                // IndexOf with an empty string returns 0, hence the explicit length test.
                bool isTerminal = tokenizerIndex < 0 || tokenizationValue.Length == 0;

                string item = isTerminal ? newItem : newItem.Substring(0, tokenizerIndex);

                if (isTerminal)
                {
                    if (terminalItemsValue == null) terminalItemsValue = new List<string>();

                    if (!terminalItemsValue.Contains(item)) terminalItemsValue.Add(item);
                }
                else
                {
                    ItemDictionary current = null;

                    if (childrenValue == null) childrenValue = new List<ItemDictionary>();

                    foreach (ItemDictionary child in childrenValue)
                    {
                        if (child.Name == item && child.Tokenizer == tokenizationValue)
                        {
                            current = child;

                            break;
                        }
                    }

                    if (current == null)
                    {
                        current = new ItemDictionary(item, tokenizationValue, this);

                        childrenValue.Add(current);

                        updateTokenizers = true;
                    }

                    // The remainder after the first tokenizer goes to the child, so longer paths
                    // build deeper levels.
                    item = newItem.Substring(tokenizerIndex + tokenizationValue.Length);

                    if (!string.IsNullOrEmpty(item)) current.AddItem(item, tokenizationValue);

                    if (updateTokenizers) UpdateTokenizers();
                }
            }
            catch (Exception) { }
        }

        public void AddItems(List<string> newItems, string tokenizationValue)
        {
            if (newItems != null)
            {
                foreach (string newItem in newItems) AddItem(newItem, tokenizationValue);
            }
        }

        /// <summary>
        /// Returns new items for this level: all terminals then all children when token is empty,
        /// otherwise those whose label starts with token. Terminals belong to this dictionary,
        /// children to themselves.
        /// </summary>
        public List<IntelliSenseListItem> GetListItems(string token, bool isCaseSensitive)
        {
            try
            {
                List<IntelliSenseListItem> result = new List<IntelliSenseListItem>();

                if (string.IsNullOrEmpty(token))
                {
                    // Add Terminal items:
                    if (terminalItemsValue != null)
                    {
                        foreach (string terminalItem in terminalItemsValue)
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.Terminal, terminalItem, this));
                    }

                    // Add Non-Terminal items:
                    if (childrenValue != null)
                    {
                        foreach (ItemDictionary child in childrenValue)
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.NonTerminal, child.Name, child));
                    }

                    return result;
                }

                // Add matched Terminal items:
                if (terminalItemsValue != null)
                {
                    foreach (string terminalItem in terminalItemsValue)
                    {
                        // The label is compared as stored, so in case-sensitive mode the token's
                        // capitals must match the label's.
                        if (terminalItem.StartsWith(token, isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.Terminal, terminalItem, this));
                    }
                }

                // Add matched Non-Terminal items:
                if (childrenValue != null)
                {
                    foreach (ItemDictionary child in childrenValue)
                    {
                        if (child.Name.StartsWith(token, isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.NonTerminal, child.Name, child));
                    }
                }

                return result;
            }
            catch (Exception)
            {
                return new List<IntelliSenseListItem>();
            }
        }

        /// <summary>
        /// Follows fullItemSting through the tree. Each child whose name and tokenizer begin the
        /// string is tried on the rest, and the first that yields entries wins, with currentItem
        /// set by that call. With child Const and tokenizer ".": "Const.P" gives Const's entries
        /// starting with "P" and currentItem "P". "Const." gives all of Const's entries and an
        /// empty currentItem.
        /// </summary>
        public List<IntelliSenseListItem> DeTokenize(string fullItemSting, bool isCaseSensitive, out string currentItem)
        {
            try
            {
                List<IntelliSenseListItem> result = new List<IntelliSenseListItem>();

                currentItem = fullItemSting;

                if (string.IsNullOrEmpty(currentItem))
                {
                    // Add Terminal items:
                    if (terminalItemsValue != null)
                    {
                        foreach (string terminalItem in terminalItemsValue)
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.Terminal, terminalItem, this));
                    }

                    // Add Non-Terminal items:
                    if (childrenValue != null)
                    {
                        foreach (ItemDictionary child in childrenValue)
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.NonTerminal, child.Name, child));
                    }

                    return result;
                }

                List<ItemDictionary> potentialDictionaries = new List<ItemDictionary>();

                // Add potential Non-Terminal items:
                if (childrenValue != null)
                {
                    foreach (ItemDictionary child in childrenValue)
                    {
                        if (currentItem.StartsWith(child.Name + child.Tokenizer, isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                            potentialDictionaries.Add(child);
                    }
                }

                if (potentialDictionaries.Count > 0)
                {
                    foreach (ItemDictionary potentialDictionary in potentialDictionaries)
                    {
                        // Skips the child's name and tokenizer; the prefix test above ensures the
                        // string is at least that long.
                        int potentialItemIndex = potentialDictionary.Name.Length + potentialDictionary.Tokenizer.Length;
                        string subItemString = fullItemSting.Substring(potentialItemIndex, fullItemSting.Length - potentialItemIndex);
                        result = potentialDictionary.DeTokenize(subItemString, isCaseSensitive, out currentItem);

                        if (result != null && result.Count > 0) return result;
                    }
                }

                // Add matched Terminal items:
                if (terminalItemsValue != null)
                {
                    foreach (string terminalItem in terminalItemsValue)
                    {
                        if (terminalItem.StartsWith(currentItem, isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.Terminal, terminalItem, this));
                    }
                }

                // Add matched Non-Terminal items:
                if (childrenValue != null)
                {
                    foreach (ItemDictionary child in childrenValue)
                    {
                        if (child.Name.StartsWith(currentItem, isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                            result.Add(new IntelliSenseListItem(IntelliSenseListItemType.NonTerminal, child.Name, child));
                    }
                }

                return result;
            }
            catch (Exception)
            {
                currentItem = fullItemSting;
                return new List<IntelliSenseListItem>();
            }
        }

        /// <summary>
        /// Joins name and tokenizer of each ancestor, root first, without this node; for Units
        /// under Const this is "Const.", since the root adds nothing.
        /// </summary>
        public string GetParentItemString()
        {
            try
            {
                string result = string.Empty;

                ItemDictionary current = this;

                while (current.parentValue != null)
                {
                    result = current.parentValue.nameValue + current.parentValue.Tokenizer + result;

                    current = current.Parent;
                }

                return result;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Like GetParentItemString but ending with this node's own name and tokenizer, e.g.
        /// "Const.Units." when added from "Const.Units.m"; used for terminals, whose dictionary is
        /// part of the path.
        /// </summary>
        public string GetItemString()
        {
            try
            {
                string result = nameValue + tokenizerValue;

                ItemDictionary current = this;

                while (current.parentValue != null)
                {
                    result = current.parentValue.nameValue + current.parentValue.Tokenizer + result;

                    current = current.Parent;
                }

                return result;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes the terminal words and the children, either of which may not exist yet.
        /// </summary>
        public void ClearDictionary()
        {
            currentTokenizersValue.Clear();
            if (terminalItemsValue != null) terminalItemsValue.Clear();
            if (childrenValue != null) childrenValue.Clear();
        }

        /// <summary>
        /// Collects each distinct non-empty child tokenizer; called after a child is added.
        /// </summary>
        private void UpdateTokenizers()
        {
            currentTokenizersValue.Clear();

            foreach (ItemDictionary item in childrenValue)
            {
                if (!string.IsNullOrEmpty(item.Tokenizer))
                {
                    if (!currentTokenizersValue.Contains(item.Tokenizer)) currentTokenizersValue.Add(item.Tokenizer);
                }
            }
        }
    }
}
