/*
 * Holds one shared schema helper, created when the class is first used, from which the Runtime
 * object reads its schema definition and attribute defaults.
 */
using System.Runtime.Serialization.Formatters.Binary;
using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Serialization.Attributes;


namespace ElteTro.WAVE
{
    public class ElteTroSchema
    {
	public ElteTroSchema()
	{
        }

        public static ElteTroSchemaHelper Definition = new ElteTroSchemaHelper();
    }
}
