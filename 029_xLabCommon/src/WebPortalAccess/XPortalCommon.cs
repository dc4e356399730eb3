/*
 * Web portal enums: input kinds for answers, review status, portal events and portal commands.
 */
using Newtonsoft.Json;

namespace xLab.Common.WebPortalAccess {
    public enum eAoeqUI {
        TX = 0, //free text
        DD = 1, //date
        DT = 2, //date time
        TM = 3, //time
        CK = 4, // checkbox
        PH = 5, // physician

    }

    /// <summary>
    /// none is 0, so an unset field defaults to neither NotReviewed nor Reviewed.
    /// </summary>
    public enum eReviewedStatus {
        none = 0,
        NotReviewed = 1,
        Reviewed = 2
    }

    public enum eWebPortal {
        None = 0,
        Login = 1,
        OrderAvailable = 2,
        NewResults =3
    }

    public enum eWebPortalCommand {
        None = 0,
        PatientResults = 1,
        UpdatePatient = 2,
    }
}
