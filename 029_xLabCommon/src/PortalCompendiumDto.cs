/*
 * Describes one compendium test row for a client, with test id, order, codes, names and notes.
 * Clone ignores the instance it is called on and builds a new object from its argument. It copies
 * every field except Status, which it resets to eStatus.Unknown, and a null argument throws
 * NullReferenceException.
 */
namespace xLab.Common
{
    using xLab.Enums;
    public class PortalCompendiumDto
    {
        public int idx { get; set; }
        public string clientUid { get; set; }   //row
        public int testid { get; set; } //row
        public int order { get; set; }  //row
        public eStatus Status { get; set; }     //row
        public string ts_code { get; set; }     //row
        public string ts_name { get; set; }     //row
        public string cs_name { get; set; }     //row
        public string cs_notes { get; set; }    //row
        public string ts_note { get; set; }     //row

        //=========================Functions
        public PortalCompendiumDto Clone(PortalCompendiumDto other_) => new PortalCompendiumDto()
        {
            idx = other_.idx,
            clientUid = other_.clientUid,
            testid = other_.testid,
            order = other_.order,
            ts_code = other_.ts_code,
            ts_name = other_.ts_name,
            cs_name = other_.cs_name,
            cs_notes = other_.cs_notes,
            ts_note = other_.ts_note,
            Status = eStatus.Unknown
        };


    }
}
