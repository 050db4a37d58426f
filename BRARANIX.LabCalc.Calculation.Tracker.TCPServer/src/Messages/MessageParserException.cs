#region Using directives

using System;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Utilities;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class represents an exception that might occur while parsing binary arrays into message instances in
  /// accordance with the message definition
  /// </summary>
  public class MessageParserException : Exception
  {
    #region Variables
    /// <summary>
    /// This variable holds the error code of this parser exception
    /// </summary>
    private TransactionErrorCode errorValue;

    /// <summary>
    /// This variable holds the description of the parser error
    /// </summary>
    private string descriptionValue;
    #endregion


    /// <summary>
    /// Constructor of the class
    /// </summary>
    /// <param name="error">
    /// The error (enumerated by TransactionErrorCode) that occurred.
    /// </param>
    /// <param name="description">
    /// This is a description string for advanced analysis.
    /// Use empty string if set to NULL.
    /// </param>
    public MessageParserException(TransactionErrorCode error, string description)
    {
      // NoError is mapped to Undefined so a parser exception never reports success; the
      // single-argument constructor doesn't do this.
      if (error == 0)
      {
        // Unspecific error
        error = TransactionErrorCode.Undefined;
      }

      this.errorValue = error;
      // A null description is allowed; Description turns it into an empty string.
      this.descriptionValue = description;
    }

    /// <summary>
    /// Constructor of the class, with no detail string.
    /// </summary>
    /// <param name="error">
    /// The error (enumerated by TransactionErrorCode) that occurred.
    /// </param>
    public MessageParserException(TransactionErrorCode error)
    {
      this.errorValue = error;
      this.descriptionValue = null;
    }


    #region Properties

    /// <summary>
    /// Property providing access to the error code enumerated by TransactionErrorCode
    /// </summary>
    public TransactionErrorCode Error
    {
      get
      {
        return this.errorValue;
      }
    }

    /// <summary>
    /// Property providing for access to the description of the error situation.
    /// It returns an empty string if none is provided.
    /// </summary>
    public string Description
    {
      get
      {
        // Return the description value, or an empty string in error case
        if (String.IsNullOrEmpty(this.descriptionValue))
        {
          return string.Empty;
        }
        else
        {
          return this.descriptionValue;
        }
      }
    }
    #endregion


    #region Overridden functions

    #region String Conversion
    /// <summary>
    /// This method serves to convert the protocol exception into a string to print it.
    /// </summary>
    /// <returns>This function returns a string representation ot the protocol exception.</returns>
    public override string ToString()
    {
      try
      {
        // The code is printed both as its number and as its enum name, e.g. "5 (Name)".
        return
            string.Format(
            @"MessageParserException with TransactionErrorCode: {0} ({1}), ErrorDescription: {2}"
            , (UInt16)(this.Error), (this.Error).ToString(), this.Description);
      }
      catch (Exception ex)
      {
        // If formatting throws, the exception text is returned instead, so ToString itself never
        // throws.
        return ex.ToString();
      }
    }
    #endregion
    #endregion
  }
}
