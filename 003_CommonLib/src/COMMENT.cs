/*
 * Holds one comment record as code, text and type, with a status that starts as New so that saving
 * it through CommentHelper inserts a row rather than updating one.
 */
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    public class COMMENT
    {
        public StringContainer cmt_code = new StringContainer();
        public StringContainer cmt_cmt = new StringContainer();
        public CommType cmt_type;

        public eStatus status;

        public COMMENT()
        {
            this.status = eStatus.New;
        }
    }

    public class COMMENTS
    {
        ABList<COMMENT> commentList = new ABList<COMMENT>();
    }
}
