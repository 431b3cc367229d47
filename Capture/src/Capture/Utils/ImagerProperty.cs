using System;

namespace Capture.Utils
{
    /// <summary>
    /// Custom attribute applied to Imager configuration properties to signal the property should be loaded and saved
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class ImagerProperty : Attribute
    {
        /// <summary>
        /// Takes no arguments; its presence alone marks a property for saving and loading.
        /// </summary>
        public ImagerProperty()
        {
        }
    }
}
