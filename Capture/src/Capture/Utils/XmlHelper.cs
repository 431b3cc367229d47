using System;
using System.Text.RegularExpressions;
using Capture.Model;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Diagnostics;

namespace Capture.Utils
{
    /// <summary>
    /// Helpers for resolving common XML Tasks
    /// </summary>
    internal static class XmlHelper
    {
        /// <summary>
        /// Wildcard matching using * or ? in match patterns
        /// ? means 1 wild character
        /// * means 0 or more wild characters
        /// e.g. Gr*y will match both Grey and Gray
        /// </summary>
        /// <param name="str">String to test</param>
        /// <param name="pat">Pattern to test</param>
        /// <param name="singleWildcard">Character to use as single wild character match (default '?')</param>
        /// <param name="multipleWildcard">Character to use as multiple wild character match (default '*')</param>
        /// <returns>TRUE if string matches the pattern, FALSE if not</returns>
        public static bool IsMatch(string str, string pat, char singleWildcard = '?', char multipleWildcard = '*')
        {
            // convert patterns to string since System.Text.RegularExpressions.Regex escape and match methods only accept string types
            var singleWild = Regex.Escape(new string(singleWildcard, 1));
            // Wildcards are escaped the same way as the pattern, so their escaped form is what
            // gets replaced. Example: "Gr*y" escapes to "Gr\*y" and becomes "^Gr.*y$".
            var multiWild = Regex.Escape(new string(multipleWildcard, 1));
            // build the regex matching string
            pat = Regex.Escape(pat);
            pat = pat.Replace(singleWild, ".");
            // The anchors require the whole string to match, so "Gr*y" does not match "Grayish".
            pat = "^" + pat.Replace(multiWild, ".*") + "$";
            // construct the pattern matcher
            var theRegex = new Regex(pat);
            // perform the match and return result
            return theRegex.IsMatch(str);
        }

        static CultureInfo _culture;

        /// <summary>
        /// Gets the current culture used for processing XML configuration files
        /// </summary>
        public static CultureInfo Culture { get { return _culture ?? (_culture = System.Globalization.CultureInfo.InvariantCulture); } }

        /// <summary>
        /// Helper to parse all public/non-public instance properties of an object for those that have an ImagerProperty custom attribute and write
        /// them to a specified XmlTextWriter
        /// </summary>
        /// <param name="writer">Object to write properties to</param>
        /// <param name="o">Object to write properties of</param>
        public static void WriteProperties(XmlTextWriter writer, object o)
        {
            // NonPublic is included so internal or private properties carrying the attribute are
            // saved too; static properties are not.
            foreach (PropertyInfo prop in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (!prop.IsDefined(typeof(ImagerProperty), true)) //Use true here to also find the attribute on inherited property declarations
                    continue;

                var value = prop.GetValue(o, null);
                string data;
                if (value == null || value is string)
                {
                    data = (string)value;
                }
                else
                {
                    var conv = TypeDescriptor.GetConverter(value);
                    // Invariant conversion keeps the file independent of the OS locale, e.g. a
                    // float 100.5 is written as "100.5", never "100,5".
                    data = conv.ConvertToInvariantString(value);
                }

                WriteProperty(writer, prop.Name, value == null ? "" : data);
            }
        }

        /// <summary>
        /// Helper to write an XML Property node given a name and value
        /// </summary>
        /// <param name="writer">Object to write node to</param>
        /// <param name="name">Name of the property to write</param>
        /// <param name="value">Value of the property to write</param>
        public static void WriteProperty(XmlTextWriter writer, string name, string value)
        {
            // Writes an empty Property element with Name and Value attributes; ImportConfiguration
            // relies on that shape.
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("Name", name);
            writer.WriteAttributeString("Value", value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the Property node at the current reader position and assigns the matching property of specified object
        /// </summary>
        /// <param name="reader">Reader to parse Property node from</param>
        /// <param name="o">Object to set properties on</param>
        internal static void ReadProperty(XmlTextReader reader, object o)
        {
            string name = reader.GetAttribute("Name");
            string value = reader.GetAttribute("Value");

            Type type = o.GetType();
            // A Property node without a Name attribute is skipped silently.
            if (name != null)
            {
                // Lookup is by exact, case-sensitive name among the instance properties that
                // WriteProperties writes, public or not; an unknown name or one without the
                // attribute is logged and skipped rather than failing the load.
                PropertyInfo prop = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
                if (prop != null && prop.IsDefined(typeof(ImagerProperty), true))
                {
                    // An unparsable value makes the converter throw; since Load wraps only
                    // XmlException, that exception reaches the caller unwrapped.
                    object convertvalue = TypeDescriptor.GetConverter(prop.PropertyType).ConvertFromInvariantString(null, value);
                    prop.SetValue(o, convertvalue, null);
                }
                else
                {
                    Trace.WriteLine(string.Format("WARNING: Property {0} does not have [ImagerProperty] attribute set", name));
                }
            }
        }
    }
}
