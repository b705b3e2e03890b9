/// <summary>
/// Base of the network messages. On the wire a message is the JSON of its public properties, led
/// by the id that MessageIdTable gives its class name.
/// </summary>
public class Message
{
}
