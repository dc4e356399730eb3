namespace CommonLib.FilterClasses
{
    /// <summary>
    /// Row filters of the physician combo boxes (PhysicianModel.MakeCbOptions rows).
    /// </summary>
    public static class PhysicianFilter
    {
        /// <summary>
        /// The DataView filter that keeps the physicians of a location and the placeholder rows
        /// (negative ids); no location keeps them all.
        /// </summary>
        public static string GetPhysicianFilter(int? locationId_)
        {
            return locationId_ == null ? string.Empty : "doc_location = " + locationId_ + " OR doc_id < 0";
        }
    }
}
