using System.Xml.Serialization;

using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Serialization.Attributes;

using ElteTro;
using ElteTro.Schema;

namespace ElteTro
{
}
