using System.Data;

namespace xLab
{
    /// <summary>The host orders pick list of cResultsXemr: table HostOrders, in the order the screen adds the values.</summary>
    public class dsHostOrders : DataSet
    {
        public dsHostOrders() : base("dsHostOrders")
        {
            DataTable orders = Tables.Add("HostOrders");
            foreach (string column in new[] { "MRN", "EMRPatient", "Patient", "Sex", "DOB", "Accession", "EMROrder" })
                orders.Columns.Add(column, typeof(string));
        }
    }
}
