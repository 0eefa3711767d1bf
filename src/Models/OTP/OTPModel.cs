/*
 * Plain data holder with fields for an OTP, contact details, NRC, status, a message and old and
 * new passwords. It has no JSON attributes, so serializers use the property names as written,
 * including the lowercase status and messages.
 */
using System;
using Xamarin.Forms;

namespace DranoLia.Models.OTP
{
    public partial class OTPModel
    {
        public string OTP { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public int status { get; set; }
        public int Type { get; set; }
        public string NRC { get; set; }
        public int ChangePassword { get; set; }
        public string messages { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
