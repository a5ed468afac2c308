/*
 * Holds an access JWT and a refresh token, both as strings.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class AmsLoginResponseModel
    {
        public string accessJwt { get; set; }
        public string refreshToken { get; set; }
    }
}
