namespace MelleLin.Msgs
{
    /// <summary>
    /// 标记：可以丢失的消息（音视频数据、P2P探测等），不需要对方确认收到
    /// </summary>
    public interface IUnReliableMsg
    {
    }
}
