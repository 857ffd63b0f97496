// Replaces the namespaces of the Magic Library (Crownwood.Magic.Common,
// Crownwood.Magic.Common.Collections and MagicLibrary), a third-party WinForms library that is
// not available here. This small stand-in, written from this project's calls, only declares
// them: the code names them in using directives (Gy_MaterialEdit.cs, Gy_MaterialTreeList.cs)
// and uses no type from them. C# needs a type in a namespace to declare it, hence the internal
// placeholders.
namespace Crownwood.Magic.Common
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Crownwood.Magic.Common.Collections
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace MagicLibrary
{
    internal static class NamespacePlaceholder
    {
    }
}
