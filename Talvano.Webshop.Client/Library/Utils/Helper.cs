/*
 * Small static helpers: one reads the claims of a JWT without checking its signature, and one
 * turns every Memo field of a dBASE table into a Character field of length 255.
 */
using Talvano.dBASE.NET;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;

namespace Talvano.Webshop.Client.Library.Utils
{
    public static class Helper
    {
        public static IEnumerable<Claim> GetJWTPayloadClaims(string token)
        {
            var handler = new JwtSecurityTokenHandler();

            // ReadJwtToken only parses, and it throws on a string that is not in JWT form.
            return handler.ReadJwtToken(token).Claims;
        }

        public static void MapMemoToCharField(Dbf dbf)
        {
            for (int i = 0; i < dbf.Fields.Count; i++)
            {
                if (dbf.Fields.ElementAt(i).Type == DbfFieldType.Memo)
                {
                    dbf.Fields.ElementAt(i).Type = DbfFieldType.Character;
                    dbf.Fields.ElementAt(i).Length = 255;
                }
            }
        }
    }
}
