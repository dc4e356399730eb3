namespace TallaVik
{
    /// <summary>
    /// One row of the physician CSV: location name, location code (Apu), the physician's last and
    /// first name and NPI. The grids hide columns by index, so the properties keep this order.
    /// </summary>
    public class Fields
    {
        public string Name { get; set; }
        public string Apu { get; set; }
        public string lastname { get; set; }
        public string firstname { get; set; }
        public string Npi { get; set; }
    }
}
