/*
 * Contract for consumer-key authorization: consumer key and secret plus request-token, authorize,
 * access-token and callback URLs.
 */
namespace GarviDor.Core.Objects
{
    public abstract class TwitterOAuthObject
    {
        public abstract string ConsumerKey { get; }
        public abstract string ConsumerSecret { get; }
        public abstract string RequestTokenUrl { get; }
        public abstract string AuthorizeUrl { get; }
        public abstract string AccessTokenUrl { get; }
        public abstract string CallbackUrl { get; }
    }
}
