namespace xLab.Common
{
    /// <summary>
    /// Query Response
    /// </summary>
    public class QueryResponse
    {
        /// <summary>
        /// whether it has Error
        /// </summary>
        public bool HasError { get; set; }
        /// <summary>
        /// Error returned
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// the query result
        /// </summary>
        public object Result { get; set; }
    }
}
