namespace WebPortal.Types
{
    /// <summary>
    /// Wraps the data a service call returns.
    /// </summary>
    public class ApiResponse<T>
    {
        public ApiResponse(T data_)
        {
            Data = data_;
        }

        public T Data { get; set; }
    }

    public static class Api
    {
        /// <summary>
        /// A response holding one error, so callers that count Data.Values see the failure.
        /// </summary>
        public static ApiResponse<T> UnableToFetchData<T>() where T : ValueListResponse<SaveUpdateError>, new()
        {
            var data = new T();
            data.Values.Add(new SaveUpdateError { ErrorCode = 2, FieldName = "", ErrorText = "Unable to fetch data" });
            return new ApiResponse<T>(data);
        }
    }
}
