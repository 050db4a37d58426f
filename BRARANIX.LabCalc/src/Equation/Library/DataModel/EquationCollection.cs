/*
 * Holds the child entities of one father entity, either in its own list or as a view that forwards
 * every call to another collection of base entities and casts results to T. In owning mode, Add
 * and Remove first check that the item is non-null, that a father exists and that the type
 * matches; Add also refuses a duplicate, and Remove refuses an item not held. When the father is
 * bound to an IEquationAccessor provider, Add attaches or re-parents the child in storage and
 * Remove deletes it there before the local list changes. Changed Uris reported by the provider go
 * to EquationStorageEntity.ProcessURIStatuses with the father's Core. The internal Add and Remove
 * variants change only the local list and father link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;

using BRARANIX.LabCalc.Equation.Library.Storage;

namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
  /// <summary>
  /// Which mode a collection is in is chosen by the constructor used. A non-null sourceCollection
  /// selects view mode, and every member then checks it first and delegates.
  /// </summary>
  public class EquationCollection<T> : ICollection<T>
    where T : EquationStorageEntity
  {
    /// <summary>
    /// Reads the collection by position on each access instead of taking a snapshot, so adding or
    /// removing items while enumerating shifts what Current returns.
    /// </summary>
    private class TokenEnumerator : IEnumerator<T>, IDisposable, IEnumerator
    {
      private EquationCollection<T> t;
      /// <summary>
      /// Starts before the first item, so Current can only be read after a MoveNext that returned
      /// true.
      /// </summary>
      private int position = -1;

      public T Current
      {
        get
        {
          if (t.sourceCollection != null)
          {
            // In view mode an item that is not a T comes back as null from the as cast rather than
            // throwing.
            return t.sourceCollection[position] as T;
          }
          return t.childrenEntities[position];
        }
      }

      T IEnumerator<T>.Current
      {
        get
        {
          if (t.sourceCollection != null)
          {
            return t.sourceCollection[position] as T;
          }
          return t.childrenEntities[position];
        }
      }

      object IEnumerator.Current
      {
        get
        {
          if (t.sourceCollection != null)
          {
            return t.sourceCollection[position];
          }
          return t.childrenEntities[position];
        }
      }

      public TokenEnumerator(EquationCollection<T> t)
      {
        this.t = t;
      }

      public void Reset()
      {
        position = -1;
      }

      public void Dispose()
      {
      }

      void IDisposable.Dispose()
      {
      }

      /// <summary>
      /// Count is read again on every call. With Count 3, position moves 0, 1, 2 and the fourth
      /// call returns false with position left at 2.
      /// </summary>
      bool IEnumerator.MoveNext()
      {
        if (t.sourceCollection != null)
        {
          if (position < t.sourceCollection.Count - 1)
          {
            position++;
            return true;
          }

          return false;
        }

        if (position < t.childrenEntities.Count - 1)
        {
          position++;
          return true;
        }

        return false;
      }
    }

    /// <summary>
    /// Set only by the view constructor. In view mode the other three fields stay unset.
    /// </summary>
    private readonly EquationCollection<EquationStorageEntity> sourceCollection;
    /// <summary>
    /// Owned children in insertion order; null in view mode.
    /// </summary>
    private readonly List<T> childrenEntities;
    private readonly EquationStorageEntity fatherEntity;
    /// <summary>
    /// The entity type every added or removed child must have, copied from the father's ChildType
    /// when the collection is built.
    /// </summary>
    private readonly EquationEntity typeChild;

    IEnumerator IEnumerable.GetEnumerator()
    {
      return new TokenEnumerator(this);
    }

    public IEnumerator<T> GetEnumerator()
    {
      return new TokenEnumerator(this);
    }

    /// <summary>
    ///   Count of items
    /// </summary>
    public int Count => sourceCollection != null ? sourceCollection.Count : childrenEntities.Count;

    /// <summary>
    /// Property allow write
    /// </summary>
    public bool IsReadOnly => false;

    /// <summary>
    /// Runs the same checks as Add, but it makes no provider call and applies no default-condition
    /// rule. It only links the father and appends the item.
    /// </summary>
    internal void AddInternal(T entity)
    {
      if (sourceCollection != null)
      {
        sourceCollection.Add(entity);
        return;
      }
      if (entity == null)
      {
        throw new ArgumentNullException("entity");
      }
      if (fatherEntity == null)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_CollectionHaventFather_, "T"), ConsoleExitCode.UnknownException);
      }
      if (typeChild != entity.EntityType)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_NotValidFather_, fatherEntity.EntityType, entity.EntityType), ConsoleExitCode.UnknownException);
      }
      if (Contains(entity))
      {
        throw new LabCalcException(string.Format(Strings.CollectionAlreadyContainsEntity_, (fatherEntity != null) ? fatherEntity.ToString() : "NULL", entity), ConsoleExitCode.UnknownException);
      }
      if (entity.Father != fatherEntity)
      {
        entity.SetFatherInternal(fatherEntity);
      }
      if (!childrenEntities.Contains(entity))
      {
        childrenEntities.Add(entity);
      }
    }

    /// <summary>
    ///   Add new item
    /// </summary>
    /// <param name="entity">New item</param>
    public void Add(T entity)
    {
      // Checks run in a fixed order: null, father present, type match, duplicate, the
      // default-condition rule, then the provider binding. The local list is touched only after
      // all of them pass.
      if (sourceCollection != null)
      {
        sourceCollection.Add(entity);
        return;
      }

      if (entity == null)
      {
        throw new ArgumentNullException("entity");
      }
      if (fatherEntity == null)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_CollectionHaventFather_, "T"), ConsoleExitCode.UnknownException);
      }
      if (typeChild != entity.EntityType)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_NotValidFather_, fatherEntity.EntityType, entity.EntityType), ConsoleExitCode.UnknownException);
      }
      // A duplicate is judged by Contains, so a child whose Uri differs but whose name matches an
      // existing child's is refused as well.
      if (Contains(entity))
      {
        throw new LabCalcException(string.Format(Strings.CollectionAlreadyContainsEntity_, (fatherEntity != null) ? fatherEntity.ToString() : "NULL", entity.Name), ConsoleExitCode.UnknownException);
      }
      // Default-condition rule: a condition whose expression equals the default one, ignoring
      // case, may not sit under another condition, and a channel may hold only one. It runs
      // before the storage step, so a refusal here leaves storage untouched.
      if (entity.EntityType == EquationEntity.Condition)
      {
        EquationCondition equationCondition = entity as EquationCondition;
        if (equationCondition != null && !string.IsNullOrWhiteSpace(equationCondition.LogicalExpression) && equationCondition.LogicalExpression.Equals(Constants.EL.ExpressionDefault, StringComparison.OrdinalIgnoreCase))
        {
          if (fatherEntity.EntityType == EquationEntity.Condition)
          {
            throw new LabCalcException(Strings.EquationLibrary_DefaultCondition_Nested, ConsoleExitCode.UnknownException);
          }
          EquationCollection<EquationCondition> conditions = (fatherEntity as EquationChannel)?.Conditions;
          if (conditions != null)
          {
            foreach (EquationCondition item in conditions)
            {
              if (!string.IsNullOrWhiteSpace(item.LogicalExpression) && item.LogicalExpression.Equals(Constants.EL.ExpressionDefault, StringComparison.OrdinalIgnoreCase))
              {
                throw new LabCalcException(Strings.EquationLibrary_DefaultCondition_Exists, ConsoleExitCode.UnknownException);
              }
            }
          }
        }
      }
      // An unbound father accepts only unbound children. A bound father needs a connection string.
      // It then attaches an unbound child under its own Uri, moves a child on the same provider,
      // and refuses a child bound to another provider.
      if (fatherEntity.Provider == null)
      {
        if (entity.Provider != null)
        {
          throw new LabCalcException(string.Format(Strings.DataModel_InvalidContextForRelationParentUnbindChildBindToDb_, entity.Name, entity.EntityType.ToString(), entity.Provider.Connection, fatherEntity.Name, fatherEntity.Provider), ConsoleExitCode.UnknownException);
        }
      }
      else if (fatherEntity.Provider != null)
      {
        if (string.IsNullOrWhiteSpace(fatherEntity.Provider.Connection))
        {
          throw new LabCalcException(string.Format(Strings.WithoutConnection_, "IEquationAccessor"), ConsoleExitCode.UnknownException);
        }
        if (entity.Provider == null)
        {
          // The father link is set before Attach runs.
          if (entity.Father == null || entity.Father != fatherEntity)
          {
            entity.SetFatherInternal(fatherEntity);
          }
          // Attach reports failure as a text; null or empty means it succeeded.
          string text = entity.Attach(fatherEntity.Uri, fatherEntity.Provider);
          if (!string.IsNullOrEmpty(text))
          {
            throw new LabCalcException(string.Format(Strings.EquationCollectionAddFailedReason, text), ConsoleExitCode.UnknownException);
          }
          // The default-condition rule read the condition while it was unbound, which marked it in
          // sync; it is marked outdated so that its next read loads and parses what was stored.
          if (entity.EntityType == EquationEntity.Condition)
          {
            EquationStorageEntity.UpdateStatus(fatherEntity.Provider, entity.Uri, SynchronizationStatus.OutdatedObjectProperties, fatherEntity.Core);
          }
        }
        else if (entity.Provider == fatherEntity.Provider)
        {
          // The child already lives in this storage, so only its father link is moved there.
          string text2 = SetEntityFather(fatherEntity.Provider, entity.Uri, fatherEntity.Uri);
          if (!string.IsNullOrEmpty(text2))
          {
            throw new LabCalcException(string.Format(Strings.EquationCollectionAddFailedReason, text2), ConsoleExitCode.UnknownException);
          }
        }
        else if (entity.Provider != fatherEntity.Provider)
        {
          throw new LabCalcException(Strings.EntityIsBoundToAnotherDb, ConsoleExitCode.UnknownException);
        }
      }
      // A Condition-typed entity that is not an EquationCondition returns here, after any storage
      // work. It does not receive the father link or a place in the local list at this point.
      if (entity.EntityType == EquationEntity.Condition && !(entity is EquationCondition))
      {
        return;
      }
      if (entity.Father == null || entity.Father != fatherEntity)
      {
        entity.SetFatherInternal(fatherEntity);
      }
      if (!childrenEntities.Contains(entity))
      {
        childrenEntities.Add(entity);
      }
    }

    /// <summary>
    ///   Add several items
    /// </summary>
    /// <param name="entities">Collection of new items</param>
    public void AddRange(IEnumerable<T> entities)
    {
      // Items are added one at a time. If one throws, those before it stay added and the rest are
      // not tried.
      foreach (T current in entities)
      {
        Add(current);
      }
    }

    /// <summary>
    /// Deletes a single Uri through the provider and hands the changed Uris to ProcessURIStatuses.
    /// It returns an empty string when nothing was invalid or left unprocessed, and otherwise the
    /// first not-processed entry.
    /// </summary>
    private string DeleteEntity(IEquationAccessor provider, string entityUri)
    {
      string[] uris = new string[1] { entityUri };
      int[] invalidUris;
      string[] notProcessedUris;
      ChangedURICollection changedUris;
      provider.Delete(uris, out invalidUris, out notProcessedUris, out changedUris);
      EquationStorageEntity.ProcessURIStatuses(changedUris, fatherEntity.Core);
      if (invalidUris.Length == 0 && notProcessedUris.Length == 0)
      {
        return string.Empty;
      }
      return notProcessedUris[0];
    }

    /// <summary>
    /// Moves a single Uri under fatherUri in storage and returns an empty string on success or a
    /// message describing the failure.
    /// </summary>
    private string SetEntityFather(IEquationAccessor provider, string entityUri, string fatherUri)
    {
      string[] uris = new string[1] { entityUri };
      int[] invalidUris;
      string[] notProcessedUris;
      ChangedURICollection changedUris;
      string text = provider.SetFathers(uris, fatherUri, out invalidUris, out notProcessedUris, out changedUris);
      EquationStorageEntity.ProcessURIStatuses(changedUris, fatherEntity.Core);
      // A returned text counts as failure as well as any rejected Uri; the message sent back is
      // that text, else the first not-processed entry, else the requested Uri.
      if (string.IsNullOrEmpty(text) && invalidUris.Length == 0 && notProcessedUris.Length == 0)
      {
        return string.Empty;
      }
      if (!string.IsNullOrEmpty(text))
      {
        return text;
      }
      return notProcessedUris.Length > 0 ? notProcessedUris[0] : entityUri;
    }

    /// <summary>
    ///   Clear with children
    /// </summary>
    public void Clear()
    {
      if (sourceCollection != null)
      {
        sourceCollection.Clear();
        return;
      }

      // Works from the last index down so that each Remove, which shrinks the list, does not shift
      // the items still to visit. Each child goes through Remove, so in a bound collection every
      // child is deleted from storage. An exception stops the loop with the remaining children
      // kept.
      int num = childrenEntities.Count - 1;
      while (num >= 0)
      {
        Remove(childrenEntities[num]);
        num--;
      }
    }

    /// <summary>
    ///   Content check
    /// </summary>
    /// <param name="item">Checking element</param>
    public bool Contains(T item)
    {
      // A null item counts as not contained; no exception is thrown.
      if (item == null)
      {
        return false;
      }
      if (sourceCollection != null)
      {
        return sourceCollection.Contains(item);
      }
      // A child matches if its Uri equals the item's Uri, or if the Name parts parsed by
      // UriHandler are equal. Both comparisons ignore case under the current culture, so two
      // entities with different Uris but the same name count as one.
      UriHandler uriHandler = new UriHandler(item.Uri);
      foreach (T childrenEntity in childrenEntities)
      {
        if (childrenEntity.Uri.Equals(item.Uri, StringComparison.CurrentCultureIgnoreCase))
        {
          return true;
        }
        UriHandler uriHandler2 = new UriHandler(childrenEntity.Uri);
        if (uriHandler2.Name.Equals(uriHandler.Name, StringComparison.CurrentCultureIgnoreCase))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    ///   Copy to array
    /// </summary>
    /// <param name="array">Target</param>
    /// <param name="arrayIndex">Start index</param>
    public void CopyTo(T[] array, int arrayIndex)
    {
      // Writes Count items starting at arrayIndex without checking the target size itself. A
      // target that is too short fails in the array indexer.
      if (sourceCollection != null)
      {
        for (int i = 0; i < sourceCollection.Count; i++)
        {
          array[i + arrayIndex] = (sourceCollection[i] as T);
        }
        return;
      }

      for (int j = 0; j < childrenEntities.Count; j++)
      {
        array[j + arrayIndex] = childrenEntities[j];
      }
    }

    /// <summary>
    ///   Remove entity
    /// </summary>
    /// <param name="entity">Removing object</param>
    public bool Remove(T entity)
    {
      // In owning mode this never returns false, because an item that is missing or not allowed
      // makes it throw.
      if (sourceCollection != null)
      {
        return sourceCollection.Remove(entity);
      }
      if (entity == null)
      {
        throw new ArgumentNullException("entity");
      }
      if (fatherEntity == null)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_CollectionHaventFather_, "T"), ConsoleExitCode.UnknownException);
      }
      if (typeChild != entity.EntityType)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_NotValidFather_, fatherEntity.EntityType, entity.EntityType), ConsoleExitCode.UnknownException);
      }
      if (!Contains(entity))
      {
        throw new LabCalcException(Strings.CollectionDoesNotContainSuchEntity, ConsoleExitCode.UnknownException);
      }
      if (fatherEntity.Provider == null)
      {
        if (entity.Provider != null)
        {
          throw new LabCalcException(string.Format(Strings.DataModel_InvalidContextForRelationParentUnbindChildBindToDb_, entity.Name, entity.EntityType.ToString(), entity.Provider.Connection, fatherEntity.Name, fatherEntity.Provider), ConsoleExitCode.UnknownException);
        }
      }
      else if (fatherEntity.Provider != null)
      {
        if (string.IsNullOrWhiteSpace(fatherEntity.Provider.Connection))
        {
          throw new LabCalcException(string.Format(Strings.WithoutConnection_, "IEquationAccessor"), ConsoleExitCode.UnknownException);
        }
        // A bound collection refuses to remove a child that has no provider of its own.
        if (entity.Provider == null)
        {
          throw new LabCalcException(Strings.EntityIsNotBoundToDbWhileCollectionIsBoundToDb, ConsoleExitCode.UnknownException);
        }
        if (entity.Provider == fatherEntity.Provider)
        {
          // The child is deleted from storage, not merely unlinked. The local list and the father
          // link change only after the delete succeeds.
          string text = DeleteEntity(fatherEntity.Provider, entity.Uri);
          if (!string.IsNullOrEmpty(text))
          {
            throw new LabCalcException(string.Format(Strings.DeleteFailed, entity.EntityType.ToString(), entity.Name) + "\n" + text, ConsoleExitCode.UnknownException);
          }
        }
        else if (entity.Provider != fatherEntity.Provider)
        {
          throw new LabCalcException(Strings.EntityIsBoundToAnotherDb, ConsoleExitCode.UnknownException);
        }
      }
      if (childrenEntities.Contains(entity))
      {
        childrenEntities.Remove(entity);
      }
      // Clearing the father link last leaves the entity unparented once it is out of both storage
      // and the list.
      entity.SetFatherInternal(null);
      return true;
    }

    /// <summary>
    /// Removes the item from the local list only, with no storage call. An item not found counts as
    /// success, so owning mode always returns true.
    /// </summary>
    internal bool RemoveInternal(T entity)
    {
      if (sourceCollection != null)
      {
        return sourceCollection.Remove(entity);
      }
      if (entity == null)
      {
        throw new ArgumentNullException("entity");
      }
      if (fatherEntity == null)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_CollectionHaventFather_, "T"), ConsoleExitCode.UnknownException);
      }
      if (typeChild != entity.EntityType)
      {
        throw new LabCalcException(string.Format(Strings.DataModel_NotValidFather_, fatherEntity.EntityType, entity.EntityType), ConsoleExitCode.UnknownException);
      }
      if (!Contains(entity))
      {
        return true;
      }
      childrenEntities.Remove(entity);
      entity.SetFatherInternal(null);
      return true;
    }

    /// <summary>
    ///   Find child by name
    /// </summary>
    public T this[string name]
    {
      get
      {
        // A null or empty name gives null. Otherwise it returns the first child whose Name
        // matches, ignoring case, or null when none does.
        if (string.IsNullOrEmpty(name))
        {
          return null;
        }
        if (sourceCollection != null)
        {
          // View mode delegates to the source's name indexer and casts; a found item that is not a
          // T becomes null.
          return sourceCollection[name] as T;
        }
        foreach (T childrenEntity in childrenEntities)
        {
          if (string.Equals(childrenEntity.Name, name, StringComparison.OrdinalIgnoreCase))
          {
            return childrenEntity;
          }
        }
        return null;
      }
    }

    /// <summary>
    ///   Find child by Index
    /// </summary>
    public T this[int index]
    {
      get
      {
        // An index at or past Count gives null instead of throwing. For example, with 2 children
        // this[2] is null, while a negative index still reaches the list indexer.
        T result = null;
        if (sourceCollection != null)
        {
          T val = (sourceCollection.Count > index) ? (sourceCollection[index] as T) : null;
          result = val;
        }
        else
        {
          T val2 = (childrenEntities.Count > index) ? childrenEntities[index] : null;
          result = val2;
        }
        return result;
      }
    }

    internal EquationCollection(EquationStorageEntity father)
    {
      // ChildType is read at once, so the father must be non-null here. The child type stays fixed
      // for the collection's lifetime.
      fatherEntity = father;
      childrenEntities = new List<T>();
      typeChild = father.ChildType;
    }

    internal EquationCollection(EquationCollection<EquationStorageEntity> sourceCollection)
    {
      // A view keeps no list, father or child type of its own; type and binding checks are left to
      // the source collection.
      this.sourceCollection = sourceCollection;
    }
  }
}
