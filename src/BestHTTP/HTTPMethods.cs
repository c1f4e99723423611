using System;

namespace BestHTTP
{
    /// <summary>
    /// All of the standard HTTP/1.1 methods.
    /// </summary>
    public enum HTTPMethods : byte
    {
        /// <summary>The GET method requests a representation of the specified resource. Requests using GET should only retrieve data.</summary>
        Get = 0,
        /// <summary>The HEAD method requests a representation of the specified resource, and doesn't respond with any content.</summary>
        Head,
        /// <summary>The POST method is used to submit an entity to the specified resource, often causing a change in state or side effects on the server.</summary>
        Post,
        /// <summary>The PUT method uploads the given "file" to the specified URI. If there is a resouce on the given URI, it will be overwritten.</summary>
        Put,
        /// <summary>The DELETE method deletes the given resource at the specified URI.</summary>
        Delete,
        /// <summary>The PATCH method is used to apply partial modifications to a resource.</summary>
        Patch,
        /// <summary>Custom HTTP method defined by Microsoft. Where PUT uploads an entity to a Uri, MERGE merges the received entity to the already existing.</summary>
        Merge
    }
}
