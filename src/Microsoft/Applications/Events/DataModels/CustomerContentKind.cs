using System.CodeDom.Compiler;

namespace Microsoft.Applications.Events.DataModels
{
    [GeneratedCode("gbc", "0.10.0.0")]
    enum CustomerContentKind
    {
        NotSet,
        /// <summary>
        /// Any content except other categories
        /// </summary>
        GenericContent
    }
}
