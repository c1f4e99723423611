/*
 * JSON shape mapping the keys OpCode and Host to an opcode and host list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class ServerHost
{
    [JsonProperty("OpCode")]
    public int opCode;
    [JsonProperty("Host")]
    public List<string> listHost;
}
