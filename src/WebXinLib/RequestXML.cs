namespace WebXinLib
{
    /// <summary>
    /// 微信推送的消息
    /// </summary>
    public class RequestXML
    {
        /// <summary>
        /// Names follow the message's element names. Every value, including CreateTime, is kept as
        /// text.
        /// </summary>
        public string ToUserName { get; set; }
        public string FromUserName { get; set; }
        public string CreateTime { get; set; }
        public string MsgType { get; set; }
        public string Content { get; set; }
        public string PicUrl { get; set; }
        /// <summary>
        /// GetMapInfo takes these as x then y.
        /// </summary>
        public string Location_X { get; set; }
        public string Location_Y { get; set; }
        public string Scale { get; set; }
        public string Label { get; set; }
        public string EventType { get; set; }
        public string EventKey { get; set; }
    }
}
