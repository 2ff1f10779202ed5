/*
 * Registers a remote property named ViewerKind holding "Legacy" for this component's lifetime, so
 * anything reading that remote property sees this viewer reported as the Legacy kind.
 */
namespace JetBrains.dotTrace.Viewer.Components
{
    using JetBrains.Application;
    using JetBrains.Application.Components;
    using JetBrains.Common.Util.Shell.ViewerHelpers;
    using JetBrains.DataFlow;
    using JetBrains.Lifetimes;

    [ShellComponent]
    public class ViewerKindRegistrator
    {
        public ViewerKindRegistrator(Lifetime lifetime, IRemotePropertyRegistrator propertyRegistrator)
        {
            propertyRegistrator.RegisterProperty(lifetime, "ViewerKind", new Property<string>("ViewerKind", "Legacy"));
        }
    }
}
