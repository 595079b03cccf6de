using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Extensions to the vanilla Unity Rect class
    /// </summary>
    public static class UnityRectExtensions
    {
        /// <summary>
        /// Inflate or deflate the rectangle
        /// </summary>
        /// <param name="r">The rectangle to modify</param>
        /// <param name="delta">Delta for inflation or deflation</param>
        /// <returns>The input rectangle, inflated or deflated by delta</returns>
        public static Rect Inflated(this Rect r, Vector2 delta)
        {
            // Each side moves out by delta, so the size grows by twice delta: a 10x10 rect with
            // delta (1,2) becomes 12x14. A negative delta shrinks it.
            return new Rect(r.xMin - delta.x, r.yMin - delta.y, r.width + delta.x * 2, r.height + delta.y * 2); 
        }
    }
}
