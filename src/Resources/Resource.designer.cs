namespace Aldevio
{
    public class Resource
    {
        public class Id { public const int webView = 0x7f050000; }
        public class Layout { public const int activity_main = 0x7f030000; }
    }
}
