using System.Data;

namespace xLab
{
    /// <summary>The locations pick list of cReceiveSamples: table Locations (ID, Code, Name).</summary>
    public class dsLocations : DataSet
    {
        public dsLocations() : base("dsLocations")
        {
            DataTable locations = Tables.Add("Locations");
            locations.Columns.Add("ID", typeof(int));
            locations.Columns.Add("Code", typeof(string));
            locations.Columns.Add("Name", typeof(string));
        }
    }
}
