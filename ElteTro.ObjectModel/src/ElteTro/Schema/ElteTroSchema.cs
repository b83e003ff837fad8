/*
 * Exposes one static schema helper shared by the folder exclusion types.
 */
namespace ElteTro.Schema
{
    public class ElteTroSchema
    {
        public static ElteTroSchemaHelper Definition = new ElteTroSchemaHelper();

        public ElteTroSchema()
        {
        }
    }
}
