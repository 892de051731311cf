// Namespaces the code imports that hold no packets; each needs one type to exist.
namespace DataAccess
{
    /// <summary>
    /// A namespace needs at least one type, or a using of it fails to compile. These empty internal
    /// classes exist only for that, so removing one breaks every file that imports its namespace.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Network
{
    internal static class NamespaceMarker
    {
    }
}

namespace MapScene
{
    internal static class NamespaceMarker
    {
    }
}

namespace PvP
{
    internal static class NamespaceMarker
    {
    }
}

namespace Proto
{
    internal static class NamespaceMarker
    {
    }
}

namespace Role
{
    internal static class NamespaceMarker
    {
    }
}

namespace Pay
{
    internal static class NamespaceMarker
    {
    }
}

namespace Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace ClientProtocol
{
    internal static class NamespaceMarker
    {
    }
}

namespace netProto
{
    internal static class NamespaceMarker
    {
    }
}
