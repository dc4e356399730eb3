/*
 * Client record holding a client id, a uid and a database name.
 */
namespace WebPortal.Types
{
    public class WebPortalClients
    {
        public string client_id  { get; set; }
        
        public string client_uid { get; set; }
        
        public string db_name    { get; set; }
    }
}
