/*
 * Dapper.Contrib row type for the systests table, covering test name, code, container and
 * instructions, along with display order and visibility, approval and priority flags. Key is
 * written with its full namespace because System.ComponentModel.DataAnnotations also defines a Key
 * attribute. recordstatus starts as "New" and is not stored.
 */
using System.ComponentModel.DataAnnotations;
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table( "systests" )]
    public class SysTest
    {
        [Dapper.Contrib.Extensions.Key]
        public int ts_id { get; set; }

        public int ts_order { get; set; }


        [Display( Name = "Name" )]
        public string ts_name { get; set; }


        [Display( Name = "Code" )]
        public string ts_code { get; set; }


        [Display( Name = "Container" )]
        public string ts_container { get; set; }


        [Display( Name = "Instructions" )]
        public string ts_instructions { get; set; }


        [Display( Name = "Visible" )]
        public bool ts_visible { get; set; }


        [Display( Name = "Require Approval" )]
        public bool ts_requires_approval { get; set; }


        [Display( Name = "Support Priority" )]
        public bool ts_supports_priority { get; set; }


        [Write( false )]
        public string recordstatus { get; set; } = "New";
    }
}
