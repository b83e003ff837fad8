namespace ValroTro.Aom.Generic
{
}
