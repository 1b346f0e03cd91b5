/*
 * Declares internal data types that hold nothing beyond a parameterless constructor, apart from
 * two exceptions. TextLabel keeps the text passed to its constructor in a readonly field.
 * ChartSettings exposes one public field, egw. LineStyle has a single member, A.
 */
namespace App.Data
{
    internal enum LineStyle
    {
        A
    }
    internal sealed class Position
    {
        public Position()
        {
        }
    }
    internal sealed class Plot
    {
        public Plot()
        {
        }
    }
    internal sealed class Marker
    {
        public Marker()
        {
        }
    }
    internal sealed class Panel
    {
        public Panel()
        {
        }
    }
    internal sealed class ChartSettings
    {
        public global::B.J egw;
        public ChartSettings()
        {
        }
    }
    internal sealed class TextLabel
    {
        public readonly string Text;
        public TextLabel(string text)
        {
            Text = text;
        }
    }
    internal sealed class ChartFrame
    {
        public ChartFrame()
        {
        }
    }
    internal sealed class FillStyle
    {
        public FillStyle()
        {
        }
    }
}
