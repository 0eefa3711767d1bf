/*
 * Holds registration data. RegisterItem is a status-and-message reply whose data array reuses the
 * Datum type from CustomerTypeItem. RegisterModel gathers the sign-up fields, and since it has no
 * JSON attributes they serialize under their names as written. NRCModel pairs a name with an id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DranoLia.Models.Register
{
    public partial class RegisterItem
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("messages")]
        public string Messages { get; set; }

        /// <summary>
        /// Datum here is the Register namespace type, with the keys itemID, item, memberid and
        /// token.
        /// </summary>
        [JsonProperty("data")]
        public Datum[] Data { get; set; }
    }
    public partial class RegisterModel
    {

        public int id { get; set; }
        public string LoginName { get; set; }
        public string password { get; set; }
        public string NRC { get; set; }
        public string NRCNumber { get; set; }
        public string phone { get; set; }
        public string mail { get; set; }
        public string date_of_birth { get; set; }
        public string address { get; set; }
        public string otpcode { get; set; }
        public int type { get; set; }
        public int nrctype { get; set; }

        public int status { get; set; }
        public string message { get; set; }
        public int customer_type { get; set; }
        public int DivisionID { get; set; }
        public int TownshipID { get; set; }
    }

    public partial class NRCModel
    {

        public string NRCName { get; set; }
        public int NRCID { get; set; }
    }
}
