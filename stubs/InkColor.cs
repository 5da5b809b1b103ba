// Stand-in for the maker's library EvreRex.Common.Drawing (not served by any registry):
// only the members that RoundComboBox's files use.
namespace EvreRex.Common.Drawing {
    /// <summary>
    /// Holds the four colours it is given, in order.
    /// </summary>
    public sealed class InkColor {
        public readonly System.Drawing.Color First;
        public readonly System.Drawing.Color Second;
        public readonly System.Drawing.Color Third;
        public readonly System.Drawing.Color Fourth;
        public InkColor(System.Drawing.Color first, System.Drawing.Color second, System.Drawing.Color third, System.Drawing.Color fourth) {
            First = first;
            Second = second;
            Third = third;
            Fourth = fourth;
        }
    }
    public static class GradientFill {
        public enum FillDirection {
            Vertical
        }
    }
}
