using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Base of the formats that keep only the values set on them, in a hash keyed by int. A key
    /// that is not in the hash reads as the format's default.
    /// </summary>
    internal abstract class FormatBase
    {
        internal Dictionary<int, object> m_propertiesHash = new Dictionary<int, object>();

        internal object GetPropertyValue(int key)
        {
            object value;
            return m_propertiesHash.TryGetValue(key, out value) ? value : null;
        }

        internal void SetPropertyValue(int key, object value)
        {
            m_propertiesHash[key] = value;
        }

        /// <summary>
        /// Copies the values set on the other format over this format's own.
        /// </summary>
        internal void UpdatePropertiesHashValues(FormatBase format)
        {
            foreach (KeyValuePair<int, object> property in format.m_propertiesHash)
            {
                m_propertiesHash[property.Key] = property.Value;
            }
        }
    }
}
