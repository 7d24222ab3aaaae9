/*
 * Constant interface strings for labels and dialogs. NewSubOrder also serves as a marker: the
 * sub-order control compares its label text against it to decide what to show, and new sub-orders
 * use it as their default name.
 */
namespace OrderEditor
{
    /// <summary>
    /// 界面文字
    /// </summary>
    internal static class Res
    {
        public const string Delete = "删除";
        public const string DeleteOrderQuestion = "确定要删除这个子订单吗?";
        public const string Error = "错误";
        public const string FileDialogFilter = "订单文件(*.order)|*.order|所有文件(*.*)|*.*";
        public const string NewSubOrder = "新子订单";
        public const string Notice = "提示";
        public const string OpenFileFailed = "打开订单文件失败!";
        public const string OrderSaved = "订单已保存。";
        public const string SelectProduct = "请选择产品";
        public const string ShippingDataError = "发货日期必须晚于今天!";
        public const string ShippingToError = "发货地址太短, 请填写完整(至少20个字)!";
    }
}
