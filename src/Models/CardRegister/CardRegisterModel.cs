/*
 * Request data for card registration. When it is serialized with default Newtonsoft settings, the
 * property names become the JSON keys in their mixed casing.
 */
using System;

namespace DranoLia.Models.CardRegister
{
    public class CardRegisterModel
    {
        public string LoginName { get; set; }
        public string NRC { get; set; }
        public string phone { get; set; }
        public string mail { get; set; }
        /// <summary>
        /// No converter is attached, so default serialization writes an ISO 8601 string.
        /// </summary>
        public DateTime date_of_birth { get; set; }
        public string address { get; set; }
        public int nrctype { get; set; }
        public int customer_type { get; set; }
        public int DivisionID { get; set; }
        public int TownshipID { get; set; }
    }
}
