/*
 * Holds the state the validator and its error handler share while checking one element: the schema
 * definition, the expected schema class and its ancestry, the element and its walking-tree
 * instance, and the element's path. ContextResult collects every warning string and typed error
 * that ErrorHandler records, so callers read the outcome from it after validation.
 */
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization;

using ValroTro.Aom.Schema.Validation.Errors;
using ValroTro.Aom.Schema.Structures;

namespace ValroTro.Aom {
  /// <summary>
  /// A validator context stores data needed by the validator
  /// </summary>
  public class ValidatorContext {
    #region Fields (10)

    /// <summary>
    /// The schema is used to denote what objects can have which attributes
    /// (attributes are listed as properties in the schema)
    /// 
    /// Crawls towards root, so must know which schema branches to use as ancestors
    /// </summary>
    public ClassInheritanceAncestory Ancestry;

    /// <summary>
    /// The class in IManagement that represents what this object is allowed to be
    /// </summary>
    public AomClass Class;

    /// <summary>
    /// Error handler for validator
    /// </summary>
    public ErrorHandler Handler;

    /// <summary>
    /// The UM Agent element
    /// </summary>
    public SimpleElement Element;

    /// <summary>
    /// For array objects, this is the type child elements are supposed to be
    /// </summary>
    public string AomSchemaClassType;

    /// <summary>
    /// The element in the schema walking tree
    /// </summary>
    public SimpleElement Instance;

    /// <summary>
    /// Path through Walking tree starting at root
    /// </summary>
    public string Path;

    /// <summary>
    /// The schema - contains schema walk stuff
    /// </summary>
    public Definition Schema;

    /// <summary>
    /// The schema class that this object is supposed to be
    /// </summary>
    public string XmlElementType;

    /// <summary>
    /// Created in the constructor so the ErrorHandler can add to its lists without null checks.
    /// </summary>
    public ValidatorResult ContextResult;

    #endregion Fields
    public ValidatorContext() {
      // Ancestry starts as Undefined, and the other fields stay unset until the validator fills
      // them.
      this.Ancestry = ClassInheritanceAncestory.Undefined;
      this.ContextResult = new ValidatorResult();
    }
  }

}
