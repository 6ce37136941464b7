/*
 * The result of a call, made of a success flag and an error message and serializable as XML; the
 * proxy's IsAlive returns it.
 */
using System;
using System.Xml.Serialization;

namespace BrileVo.Common
{
    [XmlRoot]
    public class RetO
    {
        public RetO()
        {

        }

        private bool success;
        [XmlElement]
        public bool Success { get { return success; } set { success = value; } }
        private String errorMessage;
        [XmlElement]
        public String ErrorMessage { get { return errorMessage; } set { errorMessage = value; } }

        public override string ToString()
        {
            // The error part appears only on failure, e.g. "Success:=False.\nError:= timeout"; on
            // success the text is "Success:=True.".
            return "Success:=" + Success + "." + (Success ? "" : "\nError:= " + ErrorMessage);
        }
    }
}
