namespace SydatiaNewsEngine
{
    /// <summary>
    /// Error body of the backend: {"errorCode":int,"errorMessage":string}.
    /// </summary>
    public class ServerError
    {
        public int errorCode;
        public string errorMessage;

        public override string ToString()
        {
            return errorCode + ": " + errorMessage;
        }
    }
}
