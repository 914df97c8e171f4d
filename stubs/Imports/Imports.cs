// Stand-ins for HOTween and Prime31: the game imports these namespaces and uses nothing from them,
// so each only has to exist.
namespace Holoville.HOTween
{
	public class HOTween
	{
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3
	{
	}
}

namespace Prime31
{
	public class AbstractManager
	{
	}
}

namespace prime31
{
	public class Utils
	{
	}
}
