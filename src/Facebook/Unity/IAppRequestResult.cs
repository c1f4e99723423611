/*
 * Result of an app request: its id and the recipients it went to.
 */
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IAppRequestResult : IResult
    {
        string RequestID
        {
            get;
        }
    
        IEnumerable<string> To
        {
            get;
        }
    }
}
