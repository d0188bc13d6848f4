using System.CodeDom.Compiler;

namespace Microsoft.Applications.Events
{
    /// <summary>
    /// Nonzero values pack two ASCII letters with the first in the low byte, so 'C' | ('B' &lt;&lt;
    /// 8) = 67 + 66*256 = 16963.
    /// </summary>
    enum ProtocolType
    {
        /// <summary>
        /// Marshaled protocol.
        /// </summary>
        MARSHALED_PROTOCOL = 0,
        /// <summary>
        /// Fast mode
        /// </summary>
        FAST_PROTOCOL = 'M' | ('F' << 8),

        /// <summary>
        /// Compact mode
        /// </summary>
        COMPACT_PROTOCOL = 'C' | ('B' << 8),

        /// <summary>
        /// Comma seperated Value (CSV) using JSON
        /// </summary>
        SIMPLE_JSON_PROTOCOL = 'S' | ('J' << 8),

        /// <summary>
        /// Comma seperated Value (CSV) mode
        /// </summary>
        SIMPLE_PROTOCOL = 'S' | ('P' << 8),

    }
}
