namespace ValroTro.Aom.CodeGeneration
{
}
