/*
 * Dapper.Contrib row type for the param table, where each row holds a named value grouped under a
 * module name.
 */
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table( "param" )]
    public class ParamEntity
    {
        [Key]
        public int    id          { get; set; }
        public string module_name { get; set; }
        public string name        { get; set; }
        public string value       { get; set; }
        public string description { get; set; }
    }
}
