namespace WebPortal.Types
{
    /// <summary>
    /// The "success" and "message" fields of a posted message's answer.
    /// </summary>
    public class MessagePostResp
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
