// Stands in for PostSharp (PostSharp.Patterns.Diagnostics): the [OnMethodException] aspect; nothing is woven.
using PostSharp.Aspects;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class OnMethodExceptionAttribute : OnMethodBoundaryAspect
    {
    }
}
