/*
 * Wraps a call's result with a status and message; an unset Status is Failed, the enum's zero
 * value.
 */
namespace QuaviNia.XTime
{
    public class ResponseData<T>
    {
        public T Data { get; set; }
        public Enum.ResponseStatus Status { get; set; }
        public string Message { get; set; }
    }
}

namespace QuaviNia.XTime.Enum
{
    public enum ResponseStatus
    {
        /// <summary>The initial value: the call did not succeed.</summary>
        Failed = 0,
        /// <summary>
        /// Numbered from Failed, so this is 1.
        /// </summary>
        Success,
        DataDoesNotExist,
        NotFoundData
    }
}
