namespace OrderEditor.Properties {
    using System.Drawing;

    /// <summary>
    /// 强类型资源类: 按名称取 Resources.resx 中的图片
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("OrderEditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static Bitmap GetBitmap(string name) {
            return (Bitmap)ResourceManager.GetObject(name);
        }

        internal static Bitmap Move { get { return GetBitmap("Move"); } }
        internal static Bitmap DragSize { get { return GetBitmap("DragSize"); } }
        internal static Bitmap Rotate { get { return GetBitmap("Rotate"); } }
        internal static Bitmap Edit { get { return GetBitmap("Edit"); } }
        internal static Bitmap Remove { get { return GetBitmap("Remove"); } }
        internal static Bitmap OpenFile { get { return GetBitmap("OpenFile"); } }
        internal static Bitmap SaveFile { get { return GetBitmap("SaveFile"); } }
        internal static Bitmap _1 { get { return GetBitmap("_1"); } }
        internal static Bitmap _2 { get { return GetBitmap("_2"); } }
        internal static Bitmap _3 { get { return GetBitmap("_3"); } }
        internal static Bitmap _4 { get { return GetBitmap("_4"); } }
        internal static Bitmap _5 { get { return GetBitmap("_5"); } }
        internal static Bitmap _6 { get { return GetBitmap("_6"); } }
        internal static Bitmap _7 { get { return GetBitmap("_7"); } }
        internal static Bitmap _7M { get { return GetBitmap("_7M"); } }
        internal static Bitmap _8 { get { return GetBitmap("_8"); } }
        internal static Bitmap _9 { get { return GetBitmap("_9"); } }
        internal static Bitmap _10 { get { return GetBitmap("_10"); } }
        internal static Bitmap _11 { get { return GetBitmap("_11"); } }
        internal static Bitmap _12 { get { return GetBitmap("_12"); } }
        internal static Bitmap _13 { get { return GetBitmap("_13"); } }
    }
}
