/*
 * Describes the business-rule violations that validation code can report: a kind enum, a
 * string-keyed bag for extra details, a base violation that records severity and kind, and an
 * error-severity subclass whose ToString gives a short text for logging. Only the private-folder
 * conflict has its own kind and message; every other kind reads as unknown.
 */
using System;
using System.Collections.Generic;
using ValroTro.Aom.Transactions;

namespace ElteTro
{
    /// <summary>
    /// Kind of rule violation
    /// </summary>
    public enum RuleViolationKind
    {
        /// <summary>
        /// unknown validation error
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// private folder conflict
        /// </summary>
        PrivateFoldersConflict = 1
    }
    

    /// <summary>
    /// Type used to record violation specific properties.
    /// </summary>
    public class ViolationProperties : Dictionary<string, object>
    {

    }


    /// <summary>
    /// A rule violation.
    /// </summary>
    public class ElteTroBusinessRuleViolationBase : BusinessRuleViolation
    {
        private RuleViolationKind _kind;
        private ViolationProperties _properties;

        /// <summary>
        /// Sets the inherited Severity and the Kind, then creates an empty details bag.
        /// </summary>
        public ElteTroBusinessRuleViolationBase(Severity severity, RuleViolationKind kind)
        {
            Severity = severity;
            Kind = kind;

            // The bag is created once and has no setter, so callers add their details to this same
            // dictionary rather than replacing it.
            _properties = new ViolationProperties();
        }

        /// <summary>
        /// Get violation kind, as detected by the validation code.
        /// </summary>
        public RuleViolationKind Kind
        {
            get
            {
                return _kind;
            }
            set
            {
                _kind = value;
            }
        }


        /// <summary>
        /// Get specific properties for this violation.
        /// </summary>
        public ViolationProperties Properties
        {
            get
            {
                return _properties;
            }
        }
    }

    /// <summary>
    /// A rule violation with error severity.
    /// </summary>
    public class ElteTroBusinessRuleViolation : ElteTroBusinessRuleViolationBase
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        public ElteTroBusinessRuleViolation(RuleViolationKind kind)
            : base(Severity.Warning, kind)
        {
        }

        /// <summary>
        /// Overridden ToString for the convenience of the rule violation logging.
        /// </summary>
        /// <returns>a description of the violation</returns>
        public override string ToString()
        {
            // Any kind other than PrivateFoldersConflict, including Unknown, falls through to the
            // default and yields "Unknown violation".
            switch (Kind)
            {
                case RuleViolationKind.PrivateFoldersConflict:
                    return "Private folder conflict";
                   
                default:
                    break;
            }
            return "Unknown violation";
        }
    }    
}
