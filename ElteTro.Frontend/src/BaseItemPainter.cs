/*
 * Base painter whose background step draws nothing unless a subclass overrides it.
 */
namespace ElteTro.Frontend
{
    public class BaseItemPainter
    {
        public virtual void PaintBackground(ItemPaintInfo pi)
        {
        }
    }
}
