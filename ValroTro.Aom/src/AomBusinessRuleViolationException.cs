/*
 * An exception that carries the list of business rule violations that rejected an object change.
 * Its ToString prints a header and then one violation per line.
 */
using System;

using ValroTro.Aom.Transactions;

namespace ValroTro.Aom {
  /// <summary>
  /// Exception class for invalid object manipulations
  /// </summary>
  public class AomBusinessRuleViolationException : AomApplicationException {

    #region Fields (1)

    /// <summary>
    /// A history stack of Business Rule violations 
    /// </summary>
    public BusinessRuleViolations Violations;

    #endregion Fields

    #region Constructors (3)

    /// <summary>
    /// Initializes a new instance of the AomBusinessRuleViolationException class.
    /// </summary>
    public AomBusinessRuleViolationException() : base() {
    
    }

   /// <summary>
    /// Initializes a new instance of the AomBusinessRuleViolationException class.
    /// </summary>
    /// <param name="violations">A history stack of Business Rule violations </param>
    public AomBusinessRuleViolationException(BusinessRuleViolations violations)
      : base() {
      // Stores the list as given; the parameterless constructor leaves it null.
      this.Violations = violations;
    }

    /// <summary>
    /// Initializes a new instance of the AomBusinessRuleViolationException class.
    /// </summary>
    /// <param name="description">A human readable description of the exception</param>
    /// <param name="violations">A history stack of Business Rule violations </param>
    public AomBusinessRuleViolationException(String description, BusinessRuleViolations violations)
      : base(description) {
      this.Violations = violations;
    }

    #endregion Constructors

    #region Methods (1)

    // Public Methods (1) 

    /// <summary>
    /// Display violations
    /// </summary>
    /// <returns>A summary of the violations that caused the error</returns>
    public override string ToString() {
      // The output holds only the header and the violations, not the base message or the stack
      // trace.
      string result = "Business Rule Violations: \r\n";

      result += "------------------------- \r\n";
      // A null list, as left by the parameterless constructor, gives the header plus an error note
      // instead of throwing.
      if (this.Violations == null) {
        result += "(ERROR: Violations Null. ";
        return result;
      }

      // Example: two violations give the header, the dashes line, then each violation's ToString
      // followed by CRLF.
      foreach (BusinessRuleViolation item in this.Violations) {
        result += item.ToString() + "\r\n";
      }

      return result;
    }

    #endregion Methods
  }
}
