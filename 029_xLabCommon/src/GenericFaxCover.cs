/*
 * Holds the To, From, Subject and Message text of a fax cover, each defaulting to an empty string.
 */
namespace xLab.Common
{
    public class GenericFaxCover
    {
        public string To { get; set; } = string.Empty;
        public string From { get; set; } = string.Empty;
        public string Subject { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;
    }
}
