/*
 * Callbacks that end an authorization: success passes an access token and an optional token secret
 * (null by default), and cancel passes nothing.
 */
namespace GarviDor.Core.Delegate
{
    public class AuthDelegate
    {
        public delegate void AuthSuccess(string accessToken, string tokenSecret = null);

        public delegate void AuthCancel();
    }
}
