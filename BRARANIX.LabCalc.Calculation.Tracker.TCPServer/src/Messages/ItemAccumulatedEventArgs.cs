#region Using directives
using System;

using System.Net.Sockets;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This is the event arguments class that is used when an item was accumulated. It carries the raw data of the
  /// accumulated item.
  /// </summary>
  public class ItemAccumulatedEventArgs : EventArgs
  {
    #region Variables
    /// <summary>
    /// This is the raw data of the accumulated item.
    /// </summary>
    private byte[] accumulatedItemValue;
    #endregion


    /// <summary>
    /// Constructor with the byte array of the accumulated item as payload
    /// </summary>
    /// <param name="accumulatedItem">
    /// Raw data of the accumulated item
    /// </param>
    public ItemAccumulatedEventArgs(byte[] accumulatedItem)
    {
      // The array is stored by reference, not copied, so later changes by the caller show through
      // AccumulatedItem.
      this.accumulatedItemValue = accumulatedItem;
    }

    #region Properties

    /// <summary>
    /// Property providing access to the raw data of the accumulated item.
    /// </summary>
    public byte[] AccumulatedItem
    {
      get
      {
        return this.accumulatedItemValue;
      }
    }
    #endregion
  }
}
