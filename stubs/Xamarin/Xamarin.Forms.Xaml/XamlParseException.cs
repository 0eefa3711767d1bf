// Stand-in for Xamarin.Forms.Xaml: the error thrown when embedded XAML cannot be built.
using System;
using System.Xml;

namespace Xamarin.Forms.Xaml
{
    // Real XF derives from Exception; deriving from InvalidOperationException lets callers catch either.
    public class XamlParseException : InvalidOperationException
    {
        /// <summary>
        /// The message gets no "Position line:col." prefix from xmlInfo, unlike XF.
        /// </summary>
        public XamlParseException(string message, IXmlLineInfo xmlInfo, Exception innerException = null)
            : base(message, innerException)
        {
            XmlInfo = xmlInfo;
        }

        public IXmlLineInfo XmlInfo { get; }
    }
}
