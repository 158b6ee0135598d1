// Stands in for PostSharp (PostSharp.Patterns.Diagnostics): the [LogException] aspect; nothing is woven.
using PostSharp.Aspects;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class LogExceptionAttribute : OnMethodBoundaryAspect
    {
    }
}
