/// <summary>
/// The three HTTP verbs a request can use: GET, POST or DELETE.
/// </summary>
public enum FB_HttpMethod
{
	GET,
	POST,
	DELETE
}
