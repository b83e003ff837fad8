using ValroTro.Aom;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Events;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Transactions;
using System.Xml.Serialization;
using System.Xml.XPath;
using ValroTro.Aom.Serialization.Attributes;
using ElteTro;
using ElteTro.Schema;

namespace ElteTro
{
}
