/*
 * Defines the roles a branch can have, and a contract for building object instances from XML text,
 * from an XML reader or from nothing, optionally returning a validator result.
 */
using System.Xml;
using System.Xml.Schema;
using System.Resources;
using System.Windows;

namespace ValroTro.Aom.BranchManagement
{
	public enum BranchType
	{
		None,
		Root,
		Consumer,
		Provider
	}

	public interface IBranchManager
	{
		AomObjectBase ManufactureInstance(XmlTextReader xmlReader, out ValidatorResult validatorResult);
		AomObjectBase ManufactureInstance(string xml);
		AomObjectBase ManufactureInstance(string xml, out ValidatorResult validatorResult);
		AomObjectBase ManufactureInstance();
	}
}
