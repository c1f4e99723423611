namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Called when the <see cref="EventSource"/>'s internal error event are invoked.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    /// <summary>
    /// Called when a named event received from the server.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Called for general events of the <see cref="EventSource"/>, like opening and closing.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);

    /// <summary>
    /// Called when a message received from the server.
    /// </summary>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Called repeatedly while waiting to retry. You can cancel the retrying by setting the <see cref="EventSource.Retry"/> member to null.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);

    /// <summary>
    /// Called when the <see cref="EventSource"/>'s state changed.
    /// </summary>
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);
}
