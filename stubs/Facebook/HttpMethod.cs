// Stand-in for the Facebook Unity SDK (Facebook.HttpMethod): the method of a Graph API call.
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
	}
}
