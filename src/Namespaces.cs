// Namespaces that files import while using nothing from them.
namespace Misalix
{
}

namespace Mage.Analytics
{
}
