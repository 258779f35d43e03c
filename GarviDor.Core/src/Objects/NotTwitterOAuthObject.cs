/*
 * Contract for a provider's client ID, secret, scope and authorize, redirect and access-token
 * URLs, all read-only strings.
 */
namespace GarviDor.Core.Objects
{
    public abstract class NotTwitterOAuthObject
    {
        public abstract string ClientId { get; }
        public abstract string ClientSecret { get; }
        public abstract string Scope { get; }
        public abstract string AuthorizeUrl { get; }
        public abstract string RedirectUrl { get; }
        public abstract string AccessTokenUrl { get; }
    }
}
