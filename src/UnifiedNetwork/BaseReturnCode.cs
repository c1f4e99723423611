namespace UnifiedNetwork {
    /// <summary>
    /// Introduces basic return codes to tell what system should do after the event.
    /// </summary>
    public class BaseReturnCode {
        /// <summary>
        /// Success code, means that handler successfully handles it's logic.
        /// </summary>
        public const byte SUCCESS = 0;

        /// <summary>
        /// Fail code, means that the server faced problem while handling the event.
        /// </summary>
        public const byte FAIL = 1;

        /// <summary>
        /// Forbidden code, means that user doesn't have permission to do the job.
        /// </summary>
        public const byte FORBIDDEN = 2;

        /// <summary>
        /// Bad request code, means that server couldn't process the users request because user provided wrong format.
        /// </summary>
        public const byte BAD_REQUEST = 3;

        /// <summary>
        /// Not found code, means that server didn't manage to find the data.
        /// </summary>
        public const byte NOT_FOUND = 4;

        /// <summary>
        /// Internal server error code, means that while server was trying to do it's logic, there's an exception.
        /// </summary>
        public const byte INTERNAL_SERVER_ERROR = 5;
    }
}
