using System;

namespace ValroTro.Aom.Attributes
{
    /// <summary>
    /// This attribute is used on parameters of runtime method invocation methods.
    /// </summary>
    public class AomMethodParameterAttribute : Attribute
    {
        /// <summary>
        /// Name of the method.
        /// </summary>
        public string MethodName;
        /// <summary>
        /// Name of the parameter.
        /// </summary>
        public string Name;
        /// <summary>
        /// Name of the parameter's AOM type.
        /// </summary>
        public string AomType;
        /// <summary>
        /// Name of the parameter's dot net type.
        /// </summary>
        public string DotNetType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AomMethodParameterAttribute()
        {
        }
    }
}
