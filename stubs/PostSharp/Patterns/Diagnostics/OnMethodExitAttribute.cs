// Stands in for PostSharp (PostSharp.Patterns.Diagnostics): the [OnMethodExit] aspect; nothing is woven.
using PostSharp.Aspects;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class OnMethodExitAttribute : OnMethodBoundaryAspect
    {
    }
}
