/*
 * Holds one inventory item: its name, quantity on hand, a reorder_trigger that starts at 999, an
 * item_triggers string that starts as null, and a Status that starts as New.
 */
using MySqlClient;
using prineTia.Framework;


namespace xLab.Common
{
    public class InventoryDto
    {
        public int? idx { get; set; } = null;
        public string name { get; set; } = string.Empty;
        public int qty_instock { get; set; } = 0;
        public int reorder_trigger { get; set; } = 999;
        public string item_triggers { get; set; }
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }
}
