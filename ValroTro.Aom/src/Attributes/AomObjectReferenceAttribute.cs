/*
 * A custom .NET attribute that marks a member as an object reference. It names the attribute that
 * supplies the index, the resolver function that turns the index into an object, and the fully
 * qualified reference type. The constructor takes no arguments, so every field is set through
 * named arguments where the attribute is applied.
 */
using System;

namespace ValroTro.Aom.Attributes
{
    public class AomObjectReferenceAttribute : Attribute {

      #region Fields (3)

      /// <summary>
      /// The name of the attribute that will supply the index
      /// </summary>
      public string AttributeName;

      /// <summary>
      /// The fully qualified type to apply to the object reference
      /// </summary>
      public string ReferenceType;

      /// <summary>
      /// The predefined function that will resolve the index
      /// </summary>
      public string ReferenceResolver;

      #endregion Fields

      #region Constructors (1)

      public AomObjectReferenceAttribute() {}

      #endregion Constructors
    }
}
