namespace xLab
{
    /// <summary>
    /// Names of the paramsys settings the order entry reads: the section (type) and its keys.
    /// </summary>
    public static class cParams
    {
        public enum SectionTypes { lookup_params }

        /// <summary>Physicians are listed by "code" or "name".</summary>
        public enum Physician { physicianby }

        /// <summary>Locations are listed by "code" or "name".</summary>
        public enum Location { locationby }
    }
}
