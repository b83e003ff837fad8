/*
 * Defines a typed collection of GlobalExclusion items and the factory that builds it.
 * ManufactureInstance either creates this class directly or, when a subclass assembly and name are
 * both set, calls that type's own ManufactureInstance by reflection. Either way the result is
 * Reset before it is returned. The type reports its schema class name and definition to the
 * framework, and ToString returns its XML.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Transactions;

namespace ElteTro
{
    [AomXmlClass(FullyQualifiedName = "ElteTro.GlobalExclusionCollection")]
    public class GlobalExclusionCollection : AomArray<GlobalExclusion >
    {

	/// <summary>
	/// These are static, so setting both sends every later ManufactureInstance call to the named
	/// subclass.
	/// </summary>
	public static System.Reflection.Assembly SubClassAssembly = null;
	public static string  SubClassName = null;
	protected GlobalExclusionCollection(bool isViewArray):base(isViewArray)
	{

	    // Each instance starts with its own empty List as the backing store for the base array.
	    m_collection = new List<GlobalExclusion>();
	}
	public static  GlobalExclusionCollection ManufactureInstance()      
	{

	    GlobalExclusionCollection _rval = null;
	    if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
	    {
		System.Type type = SubClassAssembly.GetType(SubClassName, true);
		// The parameterless overload still passes one bool, false. The subclass must therefore
		// expose a static ManufactureInstance(bool), and the result is a non-view array.
		object[] paramlist = new object[1] {false};
		System.Reflection.BindingFlags flags = BindingFlags.InvokeMethod;
		_rval = type.InvokeMember("ManufactureInstance",  flags, null, null, paramlist) as GlobalExclusionCollection;
	    }
	    else
	    {
		_rval = new GlobalExclusionCollection(false);
	    }
	    // If the name does not resolve, or the result is another type, this step or the reflection
	    // call throws.
	    _rval.Reset();
	    return _rval;
	}		
	public static  GlobalExclusionCollection ManufactureInstance(bool isViewArray)      
	{

	    GlobalExclusionCollection _rval = null;
	    if (SubClassAssembly != null && SubClassName != null && SubClassName.Length > 0)
	    {
		System.Type type = SubClassAssembly.GetType(SubClassName, true);
		object[] paramlist = new object[1] {isViewArray};
		System.Reflection.BindingFlags flags = BindingFlags.InvokeMethod;
		_rval = type.InvokeMember("ManufactureInstance",  flags, null, null, paramlist) as GlobalExclusionCollection;
	    }
	    else
	    {
		_rval = new GlobalExclusionCollection (isViewArray);
	    }
	    _rval.Reset();
	    return _rval;
	}
	#region Public Properties
	
		
	#endregion
	#region Aom Schema

	[System.ComponentModel.Category("Aom Schema Definition")]
	public override string AomSchemaClassName
	{
	    get
	    {
		return "ElteTro.GlobalExclusionCollection";
	    }
	}

	[System.ComponentModel.Category("Aom Schema Definition")]
	public override ValroTro.Aom.Schema.Definition AomSchemaDefinition
	{
	    get
	    {
		return ElteTro.Schema.ElteTroSchema.Definition;
	    }
	}
	
	#endregion
        public override string ToString()
        {
            return Xml;
        }

    }
}
