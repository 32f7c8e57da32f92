/*
 * Defines EdgeInsets, four read-only float insets set once by the constructor, and a contract
 * reporting the current UIOrientation and insets.
 */
using Eltetec.Common.Helpers.Enums;

namespace Eltetec.Common.Helpers.Abstractions
{
    public struct EdgeInsets
    {
        public readonly float Top;
        public readonly float Left;
        public readonly float Bottom;
        public readonly float Right;
        
        /// <summary>
        /// Builds a fresh value on each access, equal to default(EdgeInsets).
        /// </summary>
        public static EdgeInsets Zero => new EdgeInsets(0, 0, 0, 0);
        
        /// <summary>
        /// Arguments run top, left, bottom, right.
        /// </summary>
        public EdgeInsets(float top, float left, float bottom, float right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;

        }
    }

    public interface ISafeAreaService
    {
        UIOrientation CurrentOrientation { get; }
        EdgeInsets CurrentInsets { get; }
    }
}
