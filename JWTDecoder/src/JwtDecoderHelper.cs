using System.Collections.Generic;
using JWT.Builder;
using JWTDecoder.Interfaces;

namespace JWTDecoder.Interfaces
{
    public interface IJwtDecoderHelper
    {
        /// <summary>
        /// The claims of a JSON web token.
        /// </summary>
        IDictionary<string, object> DecodeToken(string token);
    }
}

namespace JWTDecoder
{
    /// <summary>
    /// Reads the claims of the tokens the app is given. The signature is checked by the server that
    /// accepts the token, not here.
    /// </summary>
    public class JwtDecoderHelper : IJwtDecoderHelper
    {
        public IDictionary<string, object> DecodeToken(string token)
        {
            return JwtBuilder.Create().DoNotVerifySignature().Decode<IDictionary<string, object>>(token);
        }
    }
}
