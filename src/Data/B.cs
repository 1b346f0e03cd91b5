namespace B
{
    // Types whose names the code hides. Nothing in the files calls a member of them.
    internal sealed class I
    {
        public I()
        {
        }
    }
    internal enum J
    {
        A
    }
    internal sealed class W
    {
        public W()
        {
        }
    }
    internal sealed class u
    {
        public u()
        {
        }
    }
    internal sealed class V
    {
        public V()
        {
        }
    }
    internal sealed class v
    {
        public v()
        {
        }
    }
}
