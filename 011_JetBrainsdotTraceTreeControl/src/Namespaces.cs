// Named by using directives of TreeControl.cs and KeyProcessor.cs; the files take nothing from them.
namespace JetBrains.DataStructures
{
}

namespace JetBrains.Util.UI
{
}
