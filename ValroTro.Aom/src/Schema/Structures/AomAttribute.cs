/*
 * Holds one schema attribute's definition: its name, qualified name, type, default value and a map
 * of extra properties. Sanitize turns that property map into the constraint text that the
 * validator's error handler quotes when a value breaks a constraint. RecognizedProperties stays
 * null until Sanitize has been called.
 */
using System;
using System.Collections.Generic;

namespace ValroTro.Aom.Schema.Structures {
  /// <summary>
  /// Awareness of a UM Agent attribute, i.e. an element non-childnode attribute
  /// </summary>
  public class AomAttribute {

    #region Fields (6)

    /// <summary>
    /// The schema attribute's default value
    /// </summary>
    public string Default;

    /// <summary>
    /// The schema attribute's fully qualified name
    /// </summary>
    public string FullyQualifiedName;

    /// <summary>
    /// The schema attribute's name
    /// </summary>
    public string Name;

    /// <summary>
    /// The schema attribute's 'Properties', if any.
    /// 
    /// eg. Logapplication/Windows: attribute name = IsNTMode, Properties = default:true
    /// </summary>
    public AomNameValuePairsMap Properties;

    /// <summary>
    /// The property values to display in the constraints information
    /// </summary>
    public string RecognizedProperties;

    /// <summary>
    /// The schema attribute's 'type', can be an XML type alias, or an ValroTro type alias
    /// </summary>
    public string Type;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// Initializes a new instance of the Attribute class.
    /// </summary>
    public AomAttribute() {
      // Created here so Properties is never null after construction and Sanitize can enumerate it
      // without a check.
      this.Properties = new AomNameValuePairsMap();
    }

    #endregion Constructors

    #region Methods (1)

    /// <summary>
    /// Cleans properties up, makes strings to display
    /// </summary>
    public void Sanitize() {
      // make the property chunk
      string delim = "";
      // Reset first so that calling Sanitize again rebuilds the text instead of appending to the
      // old one.
      this.RecognizedProperties = "";
      // Only minvalue, maxvalue and regexp keys are shown, and only for the numeric and "string"
      // types; any other type or key adds nothing. Example: Type "integer32" with minvalue=0 then
      // maxvalue=10 in the map's enumeration order gives "minvalue=0, maxvalue=10".
      foreach (KeyValuePair<string, string> pair in this.Properties) {
        // note: we're not expecting strings here, so no test for that
        switch (this.Type) {
          case "integer8":
          case "uinteger8":
          case "integer16":
          case "uinteger16":
          case "integer32":
          case "uinteger32":
          case "integer64":
          case "uinteger64":
          case "real32":
          case "real64":
            // integers
            // constraints
            //    [minvalue="value"] (default: the minimum integer value for the selected type)
            //    [maxvalue="value"] (default: the maximum integer value for the selected type)
            if (pair.Key == "minvalue") {
              // minvalue is written after whatever delim currently holds, then delim becomes ", " so
              // a later maxvalue entry is joined with a comma.
              this.RecognizedProperties = string.Concat(this.RecognizedProperties, delim, "minvalue", "=", pair.Value);
              delim = ", ";
            }
            if (pair.Key == "maxvalue") {
              this.RecognizedProperties = string.Concat(this.RecognizedProperties, delim, "maxvalue", "=", pair.Value);
              delim = ", ";
            }
            break;
          // For strings only the regexp key is kept, written as "regexp=<value>" after whatever
          // delim currently holds.
          case "string":
            // strings
            // constraints
              //[regexp="regexpvalue"] (default: none)
              // [singleuse="trigger"] (default: trigger)
              if (pair.Key == "regexp") {
                this.RecognizedProperties = string.Concat(this.RecognizedProperties, delim, "regexp", "=", pair.Value);
              }
            break;
        }
      }

    }

    #endregion Methods
  }
}
