using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// A class that represents a list of data models in a data model.
    /// </summary>
    /// <typeparam name="T">Test, Section, or Channel.</typeparam>
    public class Collection<T> : ICollection<T> where T : DataModelBase
    {
        /// <summary>
        /// Parent that owns every item; Add sets each child's Father to it. Stays null only for
        /// instances made by the private constructor, and Add then always throws.
        /// </summary>
        private DataModelBase _fatherEntity;
        private IList<T> _childrenEntities;

        private Collection()
        {
            _childrenEntities = new List<T>();
        }

        /// <summary>
        /// Collections are only created by their owning node, which passes itself as the parent.
        /// </summary>
        internal Collection(DataModelBase father)
        {
            _fatherEntity = father;
            _childrenEntities = new List<T>();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _childrenEntities.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the data models.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _childrenEntities.GetEnumerator();
        }

        /// <summary>
        /// Gets the number of data models in the collection.
        /// </summary>
        public int Count
        {
            get { return _childrenEntities.Count; }
        }

        /// <summary>
        /// Indicates a read-only data model.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds an item to the data model.
        /// </summary>
        /// <param name="entity">The item to add to the data model.</param>
        public void Add(T entity)
        {
            // Checks run in order: null, no parent, duplicate, wrong entity kind for the parent,
            // then database context. Any failure throws before the child is touched or stored.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (_fatherEntity == null)
            {
                throw new LabCalcException(
                    string.Format(Strings.DataModel_CollectionHaventFather_, "T"),
                    ConsoleExitCode.UnknownException);
            }

            // Duplicates are judged by DataModelBase.Equals, so a child counts as present when the
            // URI matches case-insensitively and it uses the same accessor instance.
            if (this.Contains(entity))
            {
                throw new LabCalcException(
                    string.Format(
                        Strings.CollectionAlreadyContainsEntity_,
                        _fatherEntity != null ? _fatherEntity.ToString() : "NULL",
                        entity.ToString()),
                    ConsoleExitCode.UnknownException);
            }

            // The parent URI decides the only entity kind that may be added below it, so adding a
            // child of another kind throws.
            UriHandler parentUri = new UriHandler(_fatherEntity.Uri);
            if (parentUri.ChildType() != entity.Entity)
            {
                throw new LabCalcException(
                    string.Format(Strings.DataModel_NotValidFather_, _fatherEntity.Entity.ToString(), entity.Entity.ToString()),
                    ConsoleExitCode.UnknownException);
            }

            // An unbound parent can only hold unbound children, so a child already bound to a
            // database is refused.
            if (_fatherEntity.TestDBAccessor == null)
            {
                // If parent is not bind to database, the children shouldn't bind with database.
                if (entity.TestDBAccessor != null)
                {
                    throw new LabCalcException(
                        string.Format(
                            Strings.DataModel_InvalidContextForRelationParentUnbindChildBindToDb_,
                            entity.Name,
                            entity.Entity.ToString(),
                            entity.Connection,
                            _fatherEntity.Name,
                            _fatherEntity.Entity.ToString()),
                        ConsoleExitCode.UnknownException);
                }
            }
            else
            {
                // If parent is bind to database, the children should also bind to database.
                if (_fatherEntity.TestDBAccessor != null)
                {
                    // A bound parent must have a non-blank connection before children are created
                    // under it.
                    if (string.IsNullOrWhiteSpace(_fatherEntity.Connection))
                    {
                        throw new LabCalcException(string.Format(Strings.WithoutConnection_, "ITestDataAccessor"), ConsoleExitCode.UnknownException);
                    }

                    if (entity.TestDBAccessor == null)
                    {
                        // An unbound child is created in the parent's database here. Attach writes
                        // to the database before the child joins this list, so a later throw can
                        // leave a database record with no in-memory entry.
                        entity.Attach(_fatherEntity.Uri, _fatherEntity.TestDBAccessor);
                    }

                    // Accessors are compared by reference; a child bound to another accessor
                    // instance is refused even when the connection strings match.
                    if (entity.TestDBAccessor != _fatherEntity.TestDBAccessor)
                    {
                        throw new LabCalcException(
                            string.Format(
                                Strings.DataModel_InvalidContextForRelationParentUnbindChildBindToDb_,
                                _fatherEntity.Connection,
                                entity.Connection),
                            ConsoleExitCode.UnknownException);
                    }
                }
            }

            // The parent is set before the list add. With a bound child, the Father setter also
            // sends SetFathers to the database.
            entity.Father = _fatherEntity;
            _childrenEntities.Add(entity);
        }

        /// <summary>
        /// Removes all data models from the collection.
        /// </summary>
        public void Clear()
        {
            // This calls Remove on each child, working over a copy of the list, so every child is
            // deleted from the database, removed from its father and left without a URI. Only after
            // that is the local list emptied.
            foreach (T child in new List<T>(_childrenEntities))
            {
                child.Remove();
            }
            _childrenEntities.Clear();
        }

        /// <summary>
        /// Queries whether the data model contains a specific value.
        /// </summary>
        /// <param name="item">The object to find in the data model.</param>
        /// <returns>True if the item is contained in the data model, otherwise false.</returns>
        public bool Contains(T item)
        {
            for (int i = 0; i < _childrenEntities.Count; i++)
            {
                // Equality is tested with DataModelBase.Equals (URI plus accessor), not by
                // reference.
                if (_childrenEntities[i].Equals(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Indicates whether the collection contains an item with the specified name.
        /// </summary>
        /// <param name="itemName">The name of the item to find in the collection.</param>
        /// <returns>True if the collection contains an item with the specified name, otherwise false.</returns>
        public bool Contain(string itemName)
        {
            for (int i = 0; i < _childrenEntities.Count; i++)
            {
                // Name match ignores case, so "Ch1" and "ch1" count as the same name.
                if (string.Compare(_childrenEntities[i].Name, itemName, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the items of the data model to a one-dimensional
        /// array, starting at the specified array index.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // No bounds check is made; an array too short from arrayIndex throws
            // IndexOutOfRangeException partway through, after some elements are already written.
            for (int i = 0; i < _childrenEntities.Count; i++)
            {
                array[i + arrayIndex] = _childrenEntities[i];
            }
        }

        /// <summary>
        /// Removes a specific item from the data model.
        /// </summary>
        /// <param name="entity">The object to remove from the data model.</param>
        /// <returns>
        /// True if the item was successfully removed from the data model,
        /// otherwise false. This method also returns false if the item is not found
        /// in the data model.
        /// </returns>
        public bool Remove(T entity)
        {
            // Matching is by exact, case-sensitive URI string, unlike Contains, which ignores case
            // and also compares the accessor. The item is only dropped from this list; nothing is
            // deleted in the database and Father stays as it was.
            for (int i = 0; i < _childrenEntities.Count; i++)
            {
                T dataModel = _childrenEntities[i];
                // A null entity throws NullReferenceException here, but only when the list is not
                // empty.
                if (entity.Uri.Equals(dataModel.Uri))
                {
                    _childrenEntities.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An indexer property that returns the Test, Section, or Channel
        /// based on the data model name.
        /// </summary>
        /// <param name="name">The name of the the Test, Section, or Channel.</param>
        /// <returns>The Test, Section, or Channel based on the data model name.</returns>
        public T this[string name]
        {
            get
            {
                // A null or empty name returns null instead of throwing.
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                foreach (T collection in _childrenEntities)
                {
                    // Returns the first child whose name matches, ignoring case.
                    if (collection.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return collection;
                    }
                }

                return null;
            }
            set
            {
                T collection = this[name];
            }
        }

        /// <summary>
        /// A read-only indexer property that returns the Test, Section, or Channel
        /// based on the data model index.
        /// </summary>
        /// <param name="index">The index number of the Test, Section, or Channel.</param>
        /// <returns>The Test, Section, or Channel based on the index parameter.</returns>
        public T this[int index]
        {
            // An out-of-range index throws with the parent URI, the index and the count in the
            // message, e.g. index 3 in a list of 3.
            get
            {
                if ((index < 0) || (index >= _childrenEntities.Count))
                {
                    throw new ArgumentOutOfRangeException(
                        string.Format(Strings.InvalidIndexForCollectionDataModel_,
                            _fatherEntity.Uri,
                            index,
                            _childrenEntities.Count));
                }

                return _childrenEntities[index];
            }
        }

        /// <summary>
        /// Search the index of specified name.
        /// </summary>
        /// <param name="name">The name of the Test, Section, or Channel.</param>
        /// <returns>
        /// If the item is found, return index number.
        /// Otherwise, return -1.
        /// </returns>
        public int IndexOf(string name)
        {
            // Returns -1 when nothing matches. Name comparison ignores case, as in the string
            // indexer.
            int sectionIndex = -1;
            for (int i = 0; i < _childrenEntities.Count; i++)
            {
                if (_childrenEntities[i].Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    sectionIndex = i;
                    break;
                }
            }

            return sectionIndex;
        }
    }
}
