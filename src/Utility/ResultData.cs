/*
 * A generic reply wrapper holding a success flag, a message and a typed payload.
 */
namespace ZALNERA.SSO.Utility
{
    public class ResultData<T>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
    }
}
